namespace TordeDor.Persistence
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// TordeDor Graph típus.
    /// </summary>
    public class Graph
    {
        /* Csúcsok,élek számát, a megkapott gráfot eltároló változók */
        public Int32 _verticesCount;
        public Int32 _edgesCount;
        public List<Edge> _gedges;

        /// <summary>
        /// Csúcsok számának visszatérési értéke, illetve beállítása.
        /// </summary>
        public Int32 VerticesCount
        {
            get { return _verticesCount; }
            set { _verticesCount = value; }
        }

        /// <summary>
        /// Élek számának visszatérési értéke, illetve beállítása.
        /// </summary>
        public Int32 EdgesCount
        {
            get { return _edgesCount; }
            set { _edgesCount = value; }
        }

        /// <summary>
        /// Csúcsok és élek számának felügyelete.
        /// </summary>
        /// <param name="verticesCount">Csúcsok száma.</param>
        /// <param name="edgesCount">Élek száma.</param>
        /// <param name="mainedges">A gráf élei.</param>
        public Graph(Int32 verticesCount, Int32 edgesCount, List<Edge> mainedges)
        {
            // The counts are stored as given and not checked against mainedges; every lookup walks
            // _gedges.
            _verticesCount = verticesCount;
            _edgesCount = edgesCount;
            _gedges = mainedges;
        }
        
        /// <summary>
        /// Él hosszának visszatérési értéke.
        /// </summary>
        /// <param name="first">Él végpontja.</param>
        /// <param name="second">Él másik végpontja.</param>
        /// <returns>Él hossza.</returns>
        public Double GetLength(Int32 first, Int32 second)
        {
            // Labels are parsed as integers and shifted down by one, so label "1" is index 0, and
            // a non-numeric label throws FormatException. Returns -1 when no edge goes from first
            // to second; if several do, the lightest one's weight is taken.
            Double length = -1;
            foreach (Edge currentedge in _gedges)
            {
                if (Int32.Parse(currentedge.FirstNode.Label)-1 == first && Int32.Parse(currentedge.SecondNode.Label)-1 == second)
                {
                    length = length == -1 ? currentedge.Weight : Math.Min(length, currentedge.Weight);
                }
            }
            return length;
        }

        /// <summary>
        /// Same as GetLength, but an edge matches in either direction.
        /// </summary>
        public Double GetovLength(Int32 first, Int32 second)
        {
            Double length = -1;
            foreach (Edge currentedge in _gedges)
            {
                if ((Int32.Parse(currentedge.FirstNode.Label) - 1 == first 
                    && Int32.Parse(currentedge.SecondNode.Label) - 1 == second)
                    || (Int32.Parse(currentedge.SecondNode.Label) - 1 == first 
                    && Int32.Parse(currentedge.FirstNode.Label) - 1 == second))
                {
                    length = length == -1 ? currentedge.Weight : Math.Min(length, currentedge.Weight);
                }
            }
            return length;
        }

        /// <summary>
        /// Adott csúcsból elérhető csúcsok listájának visszaadása.
        /// </summary>
        /// <param name="thisnode">A csúcs indexe.</param>
        /// <returns>Az elérhető csúcsok listája.</returns>
        public List<Node> GetNeighbours(Int32 thisnode)
        {
            List<Node> neighbours = new List<Node>();
            foreach (Edge currentedge in _gedges)
            {
                // Only edges leaving the node count, and an edge listed twice yields its target
                // twice.
                if (Int32.Parse(currentedge.FirstNode.Label) - 1 == thisnode)
                {
                    neighbours.Add(currentedge.SecondNode);
                }                        
            }
            return neighbours;
        }

        public List<Node> GetovNeighbours(Int32 thisnode)
        {
            List<Node> neighbours = new List<Node>();
            foreach (Edge currentedge in _gedges)
            {
                // Either end matches. A self-loop hits the first branch only and is added once.
                if (Int32.Parse(currentedge.FirstNode.Label) - 1 == thisnode)
                {
                    neighbours.Add(currentedge.SecondNode);
                }
                else if (Int32.Parse(currentedge.SecondNode.Label) - 1 == thisnode)
                {
                    neighbours.Add(currentedge.FirstNode);
                }
            }
            return neighbours;
        }

    }

}
