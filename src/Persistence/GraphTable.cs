namespace TordeDor.Persistence
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// TordeDor tábla típus.
    /// </summary>
    public class GraphTable
    {
        #region Instances

        private List<Node> _nodes;
        private List<Edge> _edges;
        
        /// <summary>
        /// Starts at 1, and LoadAsync sets it to node count plus one, so it runs one ahead of the
        /// number of nodes.
        /// </summary>
        private Int32 _count;
        private Int32 _algoind;
        private Int32 _directind;

        /// <summary>
        /// One display line per edge, appended by LoadAsync in edge order.
        /// </summary>
        private List<String> _listboxelements;

        #endregion

        #region Properties

        /// <summary>
        /// Csúcsok száma.
        /// </summary>
        public Int32 Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// Algoritmus indexe/típusa.
        /// </summary>
        public Int32 Algoind
        {
            get { return _algoind; }
            set { _algoind = value; }
        }
        /// <summary>
        /// Irányítottság indexe.
        /// </summary>
        public Int32 Directind
        {
            get { return _directind; }
            set { _directind = value; }
        }
        /// <summary>
        /// Listbox elemeinek lekérdezése illetve beállítása.
        /// </summary>
        public List<String> ListBoxElements
        {
            get { return _listboxelements; }
            set { _listboxelements = value; }
        }
        /// <summary>
        /// Csúcsok lekérdezése illetve beállítása.
        /// </summary>
        public List<Node> Nodes
        {
            get { return _nodes; }
            set { _nodes = value; }
        }
        /// <summary>
        /// Élek lekérdezése illetve beállítása.
        /// </summary>
        public List<Edge> Edges
        {
            get { return _edges; }
            set { _edges = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// GraphTable példányosítása üres listákkal.
        /// </summary>
        public GraphTable()
        {
            _count = 1;
            // Algorithm index 0 is the one the weight dialog refuses negative weights for, naming
            // Dijkstra.
            _algoind = 0;
            // Direction index 0 means undirected: LoadAsync then adds each edge to both endpoints.
            _directind = 0;
            _nodes = new List<Node>();
            _edges = new List<Edge>();
            _listboxelements = new List<String>();
        }
        /// <summary>
        /// Returns true if there is at least one node.
        /// </summary>
        public Boolean HasNodes()
        {
            if (_nodes.Count > 0)
            { return true; }
            else return false;
        }
        /// <summary>
        /// Returns true if there is at least one edge.
        /// </summary>
        public Boolean HasEdges()
        {
            if (_edges.Count > 0)
            { return true; }
            else return false;
        }
        /// <summary>
        /// Adds a node to the nodes.
        /// </summary>
        public void AddNode(Node value)
        {
            // Appends without checking for duplicate labels; label lookups with Find take the
            // first match.
            _nodes.Add(value);
        }
        /// <summary>
        /// Adds an edge to the edges.
        /// </summary>
        public void AddEdge(Edge value)
        {
            _edges.Add(value);
        }
        #endregion
    }
}
