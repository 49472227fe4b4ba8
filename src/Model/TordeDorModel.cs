using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TordeDor.Persistence;
using System.Windows;

using System.Diagnostics;

namespace TordeDor.Model
{
    /// <summary>
    /// Holds the graph table, the undo and redo bookkeeping, the selection state of the drawing
    /// surface, and the timing of shortest path runs.
    /// </summary>
    public class TordeDorModel
    {
        private ITordeDorDataAccess _dataAccess; // adatelérés
        private GraphTable _table; // tábla
        /// <summary>
        /// A node is a circle of this size, so the hit distance used elsewhere is one full diameter
        /// between centres.
        /// </summary>
        private const double _diameter = 30.0; // Node átmérő.
        private const double _edgeLabelSize = 20.0; // Él felirat mérete
        private const int _fontSize = 12;
        private const int _edgeFontSize = 10;

        private bool _drag; // Node mozgatás eldöntése
        private bool _findMinDistance; // Legrövidaebb út keresés eldöntése
        private bool _findAllMinDistance; // Összes legrövidebb út keresése
        private bool _canPaint; // Legrövidebb utak keresése kezdete
        private bool _del; // Él/Node törlés
        private bool _delautoedge; // Automata él törlése node törlésekor (Ha ez igaz akkor automatikusan törlődnek az élek, ha false akkor hibát dob fel)
        private UIElement _source; // UI element (Lényegében Node vagy Él)
        private Node _currentNode;    //Jelenlegi node
        private Node _edgeNode1;    //1. Node Node1 - Node2 élhez
        private Node _edgeNode2;    // 2. Node Node1 - Node2 élhez
        private Edge _currentEdge; // Jelenlegi él
        private double _distance; // Él távolság
        /// <summary>
        /// Holds Stopwatch TotalSeconds, so a run of 4.2 ms is stored as 0.0042.
        /// </summary>
        private double _elapsedMs;  // Falelméleti idő 
        private double _elapsedMsF; // Gyakorlati idő
        /// <summary>
        /// Undo stack of kinds: 1 for an edge and 2 for a node. The top entry decides what the
        /// return button removes.
        /// </summary>
        private List<int> _lastElement; // Lista ami azt tárolja(2 hogy node és 1 hogy él), hogy melyik volt az utoló elem
        /// <summary>
        /// Redo stack of the same kinds, filled by the return button and emptied by the forward
        /// button.
        /// </summary>
        private List<int> _forwardElement;  // Lista ami azt tárolja(2 hogy node és 1 hogy él), hogy melyik volt az utoló elem(Tárolja a returnal kiszedett elem sorrendjét)
        private List<Node> _backupnodes; // Biztonsági mentéshez ahhoz hogy vissza tudjuk tenni a visszahaozgatott node-ot. Ha később le van rakva új node/él akkor nem állítja vissza az elmentett node/élet.
        private List<Edge> _backupedges; // Biztonsági mentéshez ahhoz hogy vissza tudjuk tenni a visszahaozgatott él-t. Ha később le van rakva új node/él akkor nem állítja vissza az elmentett node/élet.

        private List<Node> _cloud; // Node-ok halmaza (Ebbe lesznek a látogatott node-ok felvéve)


        private TordeDorMinDistanceAlgo _tordeDorMinDistanceAlgo;  // Távolság keresés algoritmushoz

        public double Distance => _distance;    // Él tyávolság
        public double ElapsedMs => _elapsedMs;  // Fal.idő
        public double ElapsedMsF => _elapsedMsF;    // Gyak.Idő

        public double Diameter => _diameter; // Node átmérő
        public double EdgeLabelSize => _edgeLabelSize; // Él felirat mérete
        public double FontSize => _fontSize;
        public double EdgeFontSize => _edgeFontSize;
        public bool FindMinDistance
        {
            get => _findMinDistance;
            set => _findMinDistance = value;
        } // Legrövidebb út keresés eldöntése
        public bool Delautoedge
        {
            get => _delautoedge;
            set => _delautoedge = value;
        } // Automatikus él törlése node törlésekor
        public bool Del
        {
            get => _del;
            set => _del = value;
        } // Node és él törlése eldöntése
        public bool CanPaint
        {
            get => _canPaint;
            set => _canPaint = value;
        } // Legrövidebb út keresés lefordítása
        public bool FindAllMinDistance // Összes legrövidebb út keresése
        {
            get => _findAllMinDistance;
            set => _findAllMinDistance = value;
        }
        public List<int> LastElement
        {
            get => _lastElement;
            set => _lastElement = value;
        } // Utoló elem
        public List<int> ForwardElement
        {
            get => _forwardElement;
            set => _forwardElement = value;
        } // Elölső elem
        public bool Drag
        {
            get => _drag;
            set => _drag = value;
        } // Drag eldöntése
        public UIElement Source
        {
            get => _source;
            set => _source = value;
        } // UI element (Jelenleg Node vagy Él)
        public Node CurrentNode
        {
            get => _currentNode;
            set => _currentNode = value;
        } // Jelenlegi node
        public Edge CurrentEdge
        {
            get => _currentEdge;
            set => _currentEdge = value;
        } // Él
        public Node EdgeNode1 // Él első Node
        {
            get => _edgeNode1;
            set => _edgeNode1 = value;
        }
        public Node EdgeNode2 // Él második Node
        {
            get => _edgeNode2;
            set => _edgeNode2 = value;
        }

        public GraphTable Table { get => _table; set => _table = value; } // Tábla


        // == TordeDor Model konstruktor ==
        public TordeDorModel(ITordeDorDataAccess dataAccess, TordeDorMinDistanceAlgo tordeDorMinDistanceAlgo)
        {
            _dataAccess = dataAccess;
            _tordeDorMinDistanceAlgo= tordeDorMinDistanceAlgo;
            _table = new GraphTable();
            _cloud = new List<Node>();
            _backupnodes = new List<Node>();
            _backupedges = new List<Edge>();
            _lastElement = new List<int>();
            _forwardElement = new List<int>();
            _findMinDistance = false;
            _findAllMinDistance = false;
            _canPaint = false;
            _del = false;
            _delautoedge = false;
            _distance = 0; // Kezdetben a távolság és a számolási idő 0.
            _elapsedMs = 0;
            _elapsedMsF = 0;
            // Kezdetben véve minden false
            _drag = false;
            _source = null;
            _currentNode = null;
            _currentEdge = null;
        }

        // Loading graph from path
        public async Task LoadGraphAsync(String path)
        {
            // Loading replaces the whole table. Undo lists and selections are not reset here.
            if (_dataAccess == null) throw new InvalidOperationException("No data access is provided.");

            _table = await _dataAccess.LoadAsync(path);        
        }

        // Saving graph to path
        public async Task SaveGraphAsync(String path)
        {
            if (_dataAccess == null) throw new InvalidOperationException("No data access is provided.");

            await _dataAccess.SaveAsync(path, _table);
        }



        // Ha azonos az él két csomópontja akkor kezdőértékre állítás
        public void ClearEdgeNodes()
        {
            _edgeNode1 = _edgeNode2 = null;
        }

        // Él két halmozása ha fölülről lefele vagy lentről felfele van lehuzva él esetén true
        public bool StackEdges()
        {
            foreach (Edge it in _table.Edges)
            {

                if (_table.Directind.Equals((int)DirectStatus.Undirected))
                {
                    if ((it.FirstNode == _edgeNode1 && it.SecondNode == _edgeNode2) || (it.FirstNode == _edgeNode2 && it.SecondNode == _edgeNode1))
                    {
                        return true;
                    }
                }
                else if (_table.Directind.Equals((int)DirectStatus.Directed))
                {
                    if (it.FirstNode == _edgeNode1 && it.SecondNode == _edgeNode2)
                    {
                        return true;
                    }
                }


            }
            return false;
        }

        // Él halmozott
        public bool StackedEdges()
        {

            foreach (Edge item in _table.Edges)
            {
                foreach (Edge itm in _table.Edges)
                {
                    if (!(item == itm))
                    {
                        if ((item.FirstNode == itm.FirstNode && item.SecondNode == itm.SecondNode) || (item.FirstNode == itm.SecondNode && item.SecondNode == itm.FirstNode))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // Halmozott élek törlése
        public void DeleteStackedEdges()
        {
            // The list box rows are assumed to follow the edge order, so a row is removed at the
            // edge's index in the copy, found before the edge itself is removed.
            List<Edge> tempEdges = new List<Edge>(_table.Edges);

            foreach (Edge firstitem in _table.Edges)
            {

                foreach (Edge seconditem in _table.Edges)
                {

                    if (!(firstitem == seconditem))
                    {
                        if ((firstitem.FirstNode == seconditem.FirstNode && firstitem.SecondNode == seconditem.SecondNode) || (firstitem.FirstNode == seconditem.SecondNode && firstitem.SecondNode == seconditem.FirstNode))
                        {

                            if (firstitem.Weight < seconditem.Weight)
                            {
                                int index = tempEdges.FindIndex(a => a == seconditem);
                                tempEdges.Remove(seconditem);
                                try
                                {
                                    // An index of -1, or one past the list box end, throws here
                                    // and is ignored, so the edge still goes but no row is
                                    // removed.
                                    _table.ListBoxElements.RemoveAt(index);
                                }
                                catch { }
                            }
                            else if (firstitem.Weight == seconditem.Weight)
                            {
                                Node n1 = firstitem.FirstNode;
                                Node n2 = firstitem.SecondNode;
                                double w = firstitem.Weight;
                                Point curvePoint = firstitem.CurvePoint;
                                tempEdges.Remove(firstitem);
                                tempEdges.Remove(seconditem);
                                Edge newEdge = new Edge(n1, n2, w);
                                newEdge.CurvePoint = curvePoint;
                                // Without this check the second visit of the same pair, with the
                                // roles swapped, would add another merged edge.
                                if (tempEdges.FindAll(m => (m.FirstNode == newEdge.FirstNode && m.SecondNode == newEdge.SecondNode) || (m.SecondNode == newEdge.FirstNode && m.FirstNode == newEdge.SecondNode)).Count == 0)
                                {
                                    tempEdges.Add(newEdge);
                                }
                            }
                            else
                            {
                                int index = tempEdges.FindIndex(a => a == firstitem);
                                tempEdges.Remove(firstitem);
                                try
                                {
                                    _table.ListBoxElements.RemoveAt(index);
                                }
                                catch { }
                            }


                        }


                    }


                }
            }

            // Update the Edges
            _table.Edges = tempEdges;

        }



        // Node kattintás ha true akkor node-ra kattintottak
        public bool HasClickedOnNode(double x, double y)
        {
            bool flag = false;
            for (int i = 0; i < Table.Nodes.Count; i++)
            {
                if (Table.Nodes[i].HasPoint(new Point(x, y)))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        // Él kattintás ha true akkor él-re kattintottak
        public bool HasClickedOnEdge(double x, double y)
        {
            bool flag = false;
            for (int i = 0; i < Table.Edges.Count; i++)
            {
                if (Table.Edges[i].HasPoint(new Point(x, y)))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        // Node kiválasztása
        public Node GetNodeAt(double x, double y)
        {
            Node resNode = null;
            for (int i = 0; i < Table.Nodes.Count; i++)
            {
                if (Table.Nodes[i].HasPoint(new Point(x, y)))
                {
                    resNode = Table.Nodes[i];
                    break;
                }
            }
            return resNode;
        }

        // Él kiválasztása
        public Edge GetEdgeAt(double x, double y)
        {
            Edge resEdge = null;
            for (int i = 0; i < Table.Edges.Count; i++)
            {
                if (Table.Edges[i].HasPoint(new Point(x, y)))
                {
                    resEdge = Table.Edges[i];
                    break;
                }
            }
            return resEdge;
        }


        // Él kiválasztása a két Node segítségével
        public Edge GetEdgeAt(Node fn, Node sn)
        {
            Edge resEdge = null;
            for (int i = 0; i < Table.Edges.Count; i++)
            {
                if (_table.Directind.Equals((int)DirectStatus.Undirected))
                {
                    if ((Table.Edges[i].FirstNode == fn && Table.Edges[i].SecondNode == sn) || (Table.Edges[i].FirstNode == sn && Table.Edges[i].SecondNode == fn))
                    {
                        resEdge = Table.Edges[i];
                        break;
                    }
                }
                else
                {
                    if (Table.Edges[i].FirstNode == fn && Table.Edges[i].SecondNode == sn)
                    {
                        resEdge = Table.Edges[i];
                        break;
                    }
                }
            }
            return resEdge;
        }


        // Node-on/él-en felül van ellenörzés
        public bool OverlapsNodeorEdges(Point p)
        {
            bool resultNode = false;
            bool resultEdge = false;
            double distance;


            // Ellenörzi a pozícióját a Node-oknak
            for (int i = 0; i < Table.Nodes.Count; i++)
            {
                distance = GetDistance(p, Table.Nodes[i].Center);
                if (distance < _diameter)
                {
                    resultNode = true;
                    break;
                }
            }
            // Ellenörzi a pozícióját az él-eknek
            for (int i = 0; i < Table.Edges.Count; i++)
            {
                distance = GetDistance(p, Table.Edges[i].Center);
                if (distance < _diameter)
                {
                    resultEdge = true;
                    break;
                }
            }

            return resultNode || resultEdge;
        }


        // Node távolság
        public void SetEdgeDistance(double distance)

        {
            _distance = distance;
        }


        // Távolság réglése két pont között
        public double GetDistance(Point p1, Point p2)
        {
            double square1 = Math.Pow(p1.X - p2.X, 2);
            double square2 = Math.Pow(p1.Y - p2.Y, 2);
            return Math.Sqrt(square1 + square2);
        }


        // Két Node kiválasztása
        public void AssignEndNodes(double x, double y)
        {
            Node tmpNode = GetNodeAt(x, y); // Elemnem kiválasztása
            if (tmpNode != null)
            {
                if (_edgeNode1 == null)
                {
                    _edgeNode1 = tmpNode; // 1. Nodeú beállítása ha nincs beállítva
                }
                else
                {
                    if (!(tmpNode == _edgeNode1))
                    {
                        _edgeNode2 = tmpNode; //2. Node beálítása ha nem egyenlő az 1.Noddal
                    }
                }

            }
        }


        // Node létrehozása
        public Node CreateNode(Point p)
        {
            // Koordináták létrhozása a Node számára
            double x = p.X - _diameter / 2;
            double y = p.Y - _diameter / 2;

            // Node létrehozása
            Node tmpNode = new Node(new Point(x, y), p, Table.Count.ToString(), _diameter);

            // Utóbi elem beállítása 
            _lastElement.Add(2);


            return tmpNode;
        }


        // Él létrehozása
        public Edge CreateEdge(Node node1, Node node2, double distance)
        {
            // Pushes the edge kind onto the undo stack. Adding the edge to the table is up to the
            // caller.
            _lastElement.Add(1);
            return new Edge(node1, node2, distance);
        }


        // Algoritmus változásának/irányításnak változásának meghívása
        public void directedComboBoxSelectionChanged()
        {
            Table.Edges.Clear();

            foreach (Node node in Table.Nodes)
            {
                node.Edges.Clear(); // Node-okon lévő élek ürítése
            }


            _lastElement.Clear();  // Legutoló elemek ürítése
            _backupnodes.Clear();   // Biztonsági node ürítése
            _backupedges.Clear(); // Biztonsági él ürítése
            _forwardElement.Clear(); // Elöl lévő elemek ürítése
            Table.ListBoxElements.Clear(); // Node/él kilistázás ürítése
            _cloud.Clear(); // Halmaz ürítése

            _findMinDistance = false; // Létezik legrövidebb út keresés út
            _findAllMinDistance = false; // Létezik összes legröviebbút keresése
            _canPaint = false; // Kirajzolás/festés üvlegzése
        }

        // Tábla törlése
        public void Clear()
        {
            Table.Nodes.Clear(); // Node-ok törlése
            Table.Edges.Clear();// Élek törlése

            _lastElement.Clear();  // Legutoló elemek ürítése
            _backupnodes.Clear();   // Biztonsági node ürítése
            _backupedges.Clear(); // Biztonsági él ürítése
            _forwardElement.Clear(); // Elöl lévő elemek ürítése
            Table.ListBoxElements.Clear(); // Node/él kilistázás ürítése
            _cloud.Clear(); // Halmaz ürítése

            _findMinDistance = false; // Létezik legrövidebb út keresés út
            _findAllMinDistance = false; // Létezik összes legröviebbút keresése
            _canPaint = false; // Kirajzolás/festés üvlegzése

            // Numbering restarts at 1, so the next node gets label "1" and index 0 in the
            // searches.
            Table.Count = 1; // Nummeres felsorlás Model oldalon
        }


        // Újará indítás
        public void Restart()
        {
            _findMinDistance = false;
            _findAllMinDistance = false;
            _cloud.Clear();
            foreach (Node node in Table.Nodes)
                node.Visited = false; // Újra indítás továbbmenés ha látogatott
            foreach (Edge edge in Table.Edges)
                edge.Visited = false; // Újra indítás továbbmenés ha látogatott
        }

        // Vissza gomb megnyomása
        public void returnButtonClicked()
        {
            if (_lastElement.Count > 0) // Mindíg megnéi hogy van-e megnéem nyomott node/el
            {
                // The edge branch runs only when the table has an edge, and the node branch only
                // when it has a node.
                if (_lastElement[_lastElement.Count - 1].Equals(1) && Table.HasEdges())
                {
                    _forwardElement.Add(1); // Gombnyomás index eltárolása
                    Edge edge = Table.Edges[Table.Edges.Count - 1]; // Él másolása un. biztonsági maentéshez
                    Table.ListBoxElements.RemoveAt(Table.ListBoxElements.Count - 1);//  Listboxból él törlése
                    _backupedges.Add(edge); // Biztonsági él másolása

                    Table.Edges.Remove(edge);   // Él törlése
                }
                else if (_lastElement[_lastElement.Count - 1].Equals(2) && Table.HasNodes())
                {
                    _forwardElement.Add(2); // Gombnyomás index eltárolása
                    Node n = Table.Nodes[Table.Nodes.Count - 1]; // Node másolása un. biztonsági maentéshez
                    _backupnodes.Add(n); // Biztonsági node másolása
                    Table.Nodes.Remove(n); // Node törlése
                    if (!Table.Count.Equals(0))
                    {
                        Table.Count--; // Node Nummerezése csökkentése
                    }
                }
                // The top undo entry is dropped even when neither branch ran.
                _lastElement.RemoveAt(_lastElement.Count - 1); // Elem törlése a loastElement listából
            }
        }


        // Kö gomb megnyomása
        public void forwardButtonClicked()
        {
            if (_forwardElement.Count > 0)
            {

                if (_forwardElement[_forwardElement.Count - 1].Equals(1) && _backupedges.Count > 0)
                {
                    Edge edge = _backupedges[_backupedges.Count - 1]; // Változó elmentése elöbb? vagy utóbb? lévő 
                    Table.AddEdge(edge); // Él beállítása
                    // The row number is taken after the edge is re-added, so with 3 edges it reads
                    // "3. él súlya".
                    Table.ListBoxElements.Add(Table.Edges.Count + ". él súlya (" + edge.FirstNode.Label + "=>" + edge.SecondNode.Label + "): " + edge.Weight.ToString()); // Él szerepeltetése a ListBox-ba
                    _backupedges.Remove(edge); // Él törlése a backup-ból
                    _lastElement.Add(1); // Node mint utoló hozzáadása
                }
                else if (_forwardElement[_forwardElement.Count - 1].Equals(2) && _backupnodes.Count > 0)
                {
                    Node n = _backupnodes[_backupnodes.Count - 1]; // Változó elmentése elöbb? vagy utóbb? lévő 
                    Table.AddNode(n);
                    _backupnodes.Remove(n); // Node törlése a backupból
                    _lastElement.Add(2); // Node mint utoló hozzáadása
                    // The counter is only raised when it is not zero; the return button only
                    // lowers it under the same condition.
                    if (!Table.Count.Equals(0))
                    {
                        Table.Count++; // Nummerezés növelése a Node-osha
                    }
                }
                // The redo entry is dropped even when its backup list was empty.
                _forwardElement.RemoveAt(_forwardElement.Count - 1); // Elöl nyomott elem/node/él törlése
            }
        }


        // Legrövidebb út keresése
        public void FindMinDistancePath(Node start, Node end)
        {
            // Gráf létrehozása
            Graph grp = new Graph(Table.Nodes.Count, Table.Edges.Count, Table.Edges);
            start.Visited = true; // Kiindulási pont úgy állítása hogy látogatott

            // Only the selected algorithm call is timed; building the graph above is not.
            Stopwatch stopWatch = Stopwatch.StartNew();


            if (Table.Algoind.Equals(0))
            {
                _tordeDorMinDistanceAlgo.Dijkstra(ref _table, grp, int.Parse(start.Label) - 1, Table.Nodes.Count, int.Parse(end.Label) - 1); // Dijkstra algoritmus meghívása
            }
            else if (Table.Algoind.Equals(1))
            {
                _tordeDorMinDistanceAlgo.BellmanFord(ref _table, grp, int.Parse(start.Label) - 1, int.Parse(end.Label) - 1); // BellmanFord algoritmus meghívása

            }
            else if (Table.Algoind.Equals(2))
            {
                _tordeDorMinDistanceAlgo.BellmanFordFIFO(ref _table, grp, int.Parse(start.Label) - 1, int.Parse(end.Label) - 1); // BellmanFord FIFO algoritmus meghívása
            }
            stopWatch.Stop();
            _elapsedMs = stopWatch.Elapsed.TotalSeconds; // Falelméleti idő meghatározása

            // Set after the run so the view draws the result only once there is one.
            _canPaint = true;
        }

        // Összes legrövidebb út keresése
        public void FindAllMinDistancePath(Node nsource)
        {
            // Gráf létrehozása
            Graph grp = new Graph(Table.Nodes.Count, Table.Edges.Count, Table.Edges);

            nsource.Visited = true; // Kiindulási pont úgy állítása hogy látogatott

            Stopwatch stopWatch = Stopwatch.StartNew();



            if (Table.Algoind.Equals(0))
            {
                _tordeDorMinDistanceAlgo.Dijkstra(ref _table, grp, int.Parse(nsource.Label) - 1, Table.Nodes.Count, -1); // Dijkstra algoritmus meghívása
            }
            else if (Table.Algoind.Equals(1))
            {
                _tordeDorMinDistanceAlgo.BellmanFord(ref _table, grp, int.Parse(nsource.Label) - 1, -1); // BellmanFord algoritmus meghívása

            }
            else if (Table.Algoind.Equals(2))
            {
                _tordeDorMinDistanceAlgo.BellmanFordFIFO(ref _table, grp, int.Parse(nsource.Label) - 1, -1); // BellmanFord FIFO algoritmus meghívása
            }

            stopWatch.Stop();
            _elapsedMs = stopWatch.Elapsed.TotalSeconds; // Falelméleti idő meghatározása

            _canPaint = true;
        }
    }
}
