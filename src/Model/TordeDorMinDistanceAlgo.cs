/*
 * Computes single-source shortest paths over a Graph with Bellman-Ford, a queue-based Bellman-Ford
 * variant or Dijkstra, then flags the path nodes and edges as Visited in a GraphTable. Vertices
 * are addressed by their numeric Label minus one, and Table.Directind decides whether each edge is
 * relaxed one way or both ways. Each algorithm builds its own distance and parent arrays and hands
 * them to SearchPath. SearchPath stores the distances in MDisarray and walks parent links back to
 * the source, marking either every reached vertex's path or only the path to end. The Bellman-Ford
 * methods skip SearchPath once they set the negative-cycle flag, and the connected flag becomes
 * false only when the walk from end runs out of parents.
 */
using System;
using System.Collections.Generic;
using TordeDor.Persistence;

namespace TordeDor.Model
{
    public class TordeDorMinDistanceAlgo
    {
        /// <summary>
        /// Holds the distance array of the last run that reached SearchPath, indexed by label minus
        /// one. Entries still at double.MaxValue are vertices that run never reached.
        /// </summary>
        private double[] _disarray;
        /// <summary>
        /// Set to true by either Bellman-Ford method when a negative cycle shows. While it is true,
        /// those methods skip SearchPath, so MDisarray keeps the array of an earlier run.
        /// </summary>
        private bool _isGraphContainsCircle;
        /// <summary>
        /// Set to false only by SearchPath, when the walk back from a given end vertex hits a
        /// vertex with no parent before reaching the source.
        /// </summary>
        private bool _isGraphConnected;

        public double[] MDisarray { get { return _disarray; } set { _disarray = value; } }
        public bool MisGraphContainsCircle { get { return _isGraphContainsCircle; } set { _isGraphContainsCircle = value; } }
        public bool MisGraphConnected { get { return _isGraphConnected; } set { _isGraphConnected = value; } }

        /// <summary>
        /// These are the only places the flags get their start values. The algorithms only ever
        /// move them away from these values, so a flag set by one run stays set for later runs on
        /// the same instance.
        /// </summary>
        public TordeDorMinDistanceAlgo()
        {
            _isGraphConnected = true;
            _isGraphContainsCircle = false;
        }

        /// <summary>
        /// Classic Bellman-Ford: relaxes every edge verticesCount - 1 times, then makes one more
        /// check pass for negative cycles. Labels must parse as integers from 1 to verticesCount. A
        /// non-numeric label makes int.Parse throw, and an out-of-range one makes the array access
        /// throw.
        /// </summary>
        public void BellmanFord(ref GraphTable Table, Graph graph, int source, int end = -1)
        {
            int verticesCount = graph.VerticesCount;
            int edgesCount = graph.EdgesCount;

            // The two arrays use double.MaxValue as "unreached" and -1 as "no parent". SearchPath
            // relies on both markers.
            double[] distance = new double[verticesCount];
            int[] parent = new int[verticesCount];

            for (int i = 0; i < verticesCount; i++)
            {
                parent[i] = -1;
                distance[i] = double.MaxValue;
            }

            // source is already a zero-based index, unlike the labels, which are parsed and
            // reduced by one.
            distance[source] = 0;

            // A shortest simple path has at most verticesCount - 1 edges, so that many passes
            // settle every distance. For example, take directed edges 1->2 (4), 1->3 (1) and 3->2
            // (2) with source 0. The first pass sets d[1]=4, then d[2]=1, then lowers d[1] to 3
            // with parent 2.
            for (int i = 1; i <= verticesCount - 1; i++)
            {
                for (int j = 0; j < edgesCount; j++)
                {
                    if (Table.Directind == (int)DirectStatus.Directed)
                    {
                        // The edge's first node is the tail and the second node the head, each
                        // turned from a 1-based label into an array index.
                        int u = int.Parse(graph._gedges[j].FirstNode.Label) - 1;
                        int v = int.Parse(graph._gedges[j].SecondNode.Label) - 1;
                        double weight = graph._gedges[j].Weight;

                        // The MaxValue check keeps an unreached tail from relaxing anything. With
                        // a negative weight, MaxValue + weight would drop below MaxValue and
                        // falsely reach v.
                        if (distance[u] != double.MaxValue && distance[u] + weight < distance[v])
                        {
                            distance[v] = distance[u] + weight;
                            parent[v] = u;
                        }
                    }
                    else
                    {
                        int u = int.Parse(graph._gedges[j].FirstNode.Label) - 1;
                        int v = int.Parse(graph._gedges[j].SecondNode.Label) - 1;
                        double weight = graph._gedges[j].Weight;

                        // In undirected mode each stored edge acts as two arcs with the same
                        // weight, so it is relaxed from u to v and then from v to u.
                        if (distance[u] != double.MaxValue && distance[u] + weight < distance[v])
                        {
                            distance[v] = distance[u] + weight;
                            parent[v] = u;
                        }

                        if (distance[v] != double.MaxValue && distance[v] + weight < distance[u])
                        {
                            distance[u] = distance[v] + weight;
                            parent[u] = v;
                        }
                    }
                }
            }

            // One more pass over the edges. Any edge that can still be relaxed shows a negative
            // cycle; an undirected edge is checked both ways, so a negative one counts as a cycle.
            for (int j = 0; j < edgesCount; j++)
            {
                int u = int.Parse(graph._gedges[j].FirstNode.Label) - 1;
                int v = int.Parse(graph._gedges[j].SecondNode.Label) - 1;
                double weight = graph._gedges[j].Weight;

                if ((distance[u] != double.MaxValue && distance[u] + weight < distance[v]) ||
                    (Table.Directind == (int)DirectStatus.Undirected && distance[v] != double.MaxValue && distance[v] + weight < distance[u]))
                {
                    _isGraphContainsCircle = true;
                    break;
                }
            }

            // When a cycle was found, no distances are stored and no path is marked, because the
            // parent links could loop.
            if (!_isGraphContainsCircle)
            {
                SearchPath(ref Table, graph, parent, distance, source, verticesCount, end);
            }
        }

        
        /// <summary>
        /// Queue-driven Bellman-Ford: only vertices whose distance just dropped are queued, and
        /// their outgoing edges are relaxed when they are dequeued. p holds distances and pred
        /// holds parents, with the same MaxValue and -1 markers as BellmanFord.
        /// </summary>
        public void BellmanFordFIFO(ref GraphTable Table, Graph graph, int source, int end = -1)
        {
            int verticesCount = graph.VerticesCount;
            int edgesCount = graph.EdgesCount;

            Queue<int> q = new Queue<int>();
            double[] p = new double[verticesCount];
            int[] pred = new int[verticesCount];
            bool[] inQueue = new bool[verticesCount];
            // IterationCount[v] is the number of edges on the current best path to v. It reaches
            // verticesCount only if that path repeats a vertex, which can only happen through a
            // negative cycle.
            int[] IterationCount = new int[verticesCount];

            for (int i = 0; i < verticesCount; i++)
            {
                pred[i] = -1;
                p[i] = double.MaxValue;
                inQueue[i] = false;
            }
            // The source starts as the only queued vertex, at distance 0 and with a path of 0
            // edges.
            inQueue[source] = true;
            p[source] = 0;
            IterationCount[source] = 0;
            q.Enqueue(source);

            while (q.Count != 0)
            {
                int u = q.Dequeue();
                // The flag is cleared on removal, so a vertex that improves again after being
                // processed can be queued once more.
                inQueue[u] = false;

                if (Table.Directind == (int)DirectStatus.Directed)
                {
                    foreach (Node neighbour in graph.GetNeighbours(u))
                    {
                        int v = int.Parse(neighbour.Label) - 1;
                        // GetLength takes the lightest of the edges running from u to this
                        // neighbour, so with parallel edges the cheapest one is used. p[u]
                        // needs no sentinel check here, because a node only enters the queue after
                        // p has been set to a finite value.
                        double weight = graph.GetLength(u, v);

                        if (p[u] + weight < p[v])
                        {
                            p[v] = p[u] + weight;
                            pred[v] = u;
                            // For example, with 3 vertices, source 0 -> 1 gives count 1 and 1 -> 2
                            // gives count 2. A further improvement that makes a path of 3 edges
                            // fails the test below.
                            IterationCount[v] = IterationCount[u] + 1;
                            if (IterationCount[v] < verticesCount)
                            {
                                // The inQueue flag keeps a node in the queue at most once at a
                                // time. It is cleared when the node is dequeued, so a later
                                // improvement can queue the node again.
                                if (!inQueue[v])
                                {
                                    inQueue[v] = true;
                                    q.Enqueue(v);
                                }
                            }
                            else
                            {
                                // The vertex is not queued again, so the loop still stops once the
                                // queue is empty. The rest of the queue is processed, and
                                // SearchPath is then skipped.
                                _isGraphContainsCircle = true;
                            }
                        }
                    }
                }
                else
                {
                    // Undirected mode asks for neighbours through GetovNeighbours and GetovLength
                    // instead of GetNeighbours and GetLength, so edges count from either end.
                    foreach (Node neighbour in graph.GetovNeighbours(u))
                    {
                        int v = int.Parse(neighbour.Label) - 1;
                        // In undirected mode the stored edge may list u on either side, so
                        // GetovLength matches both orientations.
                        double weight = graph.GetovLength(u, v);

                        if (p[u] + weight < p[v])
                        {
                            p[v] = p[u] + weight;
                            pred[v] = u;
                            IterationCount[v] = IterationCount[u] + 1;
                            if (IterationCount[v] < verticesCount)
                            {
                                if (!inQueue[v])
                                {
                                    inQueue[v] = true;
                                    q.Enqueue(v);
                                }
                            }
                            else
                            {
                                _isGraphContainsCircle = true;
                            }
                        }
                    }
                }
            }

            // Distances and parents are passed on only when no cycle was flagged.
            if (!_isGraphContainsCircle)
            {
                SearchPath(ref Table, graph, pred, p, source, verticesCount, end);
            }

        }
        
        //Dijkstras algo helper methode
        private static int MinimumDistance(double[] distance, bool[] shortestPathTreeSet, int verticesCount)
        {
            // Linear scan for the unvisited vertex with the smallest distance, which makes
            // Dijkstra O(V^2) overall.
            double min = double.MaxValue;
            int minIndex = 0;

            for (int v = 0; v < verticesCount; v++)
            {
                // The <= lets an unvisited vertex still at MaxValue be chosen. Each of the
                // verticesCount calls from Dijkstra therefore picks a new vertex, and ties go to
                // the highest index.
                if (shortestPathTreeSet[v] == false && distance[v] <= min)
                {
                    min = distance[v];
                    minIndex = v;
                }
            }

            // The fallback 0 is returned only if every vertex is already in the tree, which
            // Dijkstra's loop count never allows.
            return minIndex;
        }

         
        /// <summary>
        /// Array-based Dijkstra. It fixes one vertex per round and relaxes its edges to every
        /// vertex not yet fixed. verticesCount comes from the caller, not from the graph, and must
        /// not exceed the number of table nodes that SearchPath indexes. No cycle check is made
        /// here.
        /// </summary>
        public void Dijkstra(ref GraphTable Table, Graph graph, int source, int verticesCount, int end = -1)
        {
            double[] distance = new double[verticesCount];
            bool[] shortestPathTreeSet = new bool[verticesCount];
            int[] parent = new int[verticesCount];

            for (int i = 0; i < verticesCount; i++)
            {
                parent[i] = -1;
                distance[i] = double.MaxValue;
                shortestPathTreeSet[i] = false;
            }

            distance[source] = 0;

            for (int count = 0; count < verticesCount; count++)
            {
                // Once only unreached vertices remain, u is one of them. Its distance is MaxValue,
                // so the relaxation test below does nothing for it.
                int u = MinimumDistance(distance, shortestPathTreeSet, verticesCount);

                shortestPathTreeSet[u] = true;

                for (int v = 0; v < verticesCount; v++)
                {
                    double val;
                    // An edge length is looked up for every vertex pair, so each round costs one
                    // lookup per vertex.
                    if (Table.Directind == (int)DirectStatus.Undirected)
                        val = graph.GetovLength(u, v);
                    else
                        val = graph.GetLength(u, v);

                    // GetLength and GetovLength return -1 when there is no edge between u and v.
                    // The MaxValue check stops an unreached u, picked by MinimumDistance, from
                    // relaxing its neighbours.
                    if (!shortestPathTreeSet[v] && val != -1 && distance[u] != double.MaxValue && distance[u] + val < distance[v])
                    {
                        distance[v] = distance[u] + val;
                        parent[v] = u;
                    }
                }
            }
            // Dijkstra always hands its result on, including vertices left at MaxValue with parent
            // -1.
            SearchPath(ref Table, graph, parent, distance, source, verticesCount, end);
        }

        /// <summary>
        /// Stores the distances, then marks path nodes and edges Visited by following parent links
        /// from a vertex back to source. With end == -1 it does this for every reached vertex;
        /// otherwise it does it only for end. Node j is taken as Table.Nodes[j], so the table's
        /// node order must match the labels.
        /// </summary>
        private void SearchPath(ref GraphTable Table, Graph graph, int[] parent, double[] distance, int source, int verticesCount, int end = -1)
        {
            // The array reference is kept, not copied, so MDisarray is the array the algorithm
            // filled.
            _disarray = distance;
            int i = 0;

            // Paths to all vertices share prefixes, so edges near the source are marked again for
            // each vertex below them. Marking an edge that is already Visited changes nothing.
            if (end == -1)
            {
                for (i = 0; i < verticesCount; i++)
                {
                    if (i == source) continue;
                    int j = i;
                    // A vertex with no parent was never reached, so it is skipped, and the
                    // connected flag is left alone here.
                    if (parent[j] == -1)
                        continue;
                    // The loop stops when j reaches source, so the source node itself is never
                    // marked by this walk.
                    while (j != source)
                    {
                        Table.Nodes[j].Visited = true;
                        // For the step from parent[j] to j, every edge is compared with every
                        // other edge, so each step costs about E squared comparisons.
                        foreach (Edge tmpEdge in Table.Edges)
                        {
                            if (Table.Directind == (int)DirectStatus.Undirected)
                            {
                                // t counts the other edges that join the same two vertices as
                                // tmpEdge. It stays 0 when tmpEdge is the only edge on this step,
                                // or is not on it.
                                int t = 0;
                                foreach (Edge tmpE in Table.Edges)
                                {
                                    if (tmpEdge == tmpE) continue;
                                    // Both edges must join j and parent[j], in either orientation,
                                    // which makes them parallel edges of one undirected step.
                                    if (((int.Parse(tmpEdge.SecondNode.Label) - 1 == j && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[j]) ||
                                        (int.Parse(tmpEdge.FirstNode.Label) - 1 == j && int.Parse(tmpEdge.SecondNode.Label) - 1 == parent[j])) &&
                                        ((int.Parse(tmpE.SecondNode.Label) - 1 == j && int.Parse(tmpE.FirstNode.Label) - 1 == parent[j]) ||
                                        (int.Parse(tmpE.FirstNode.Label) - 1 == j && int.Parse(tmpE.SecondNode.Label) - 1 == parent[j])))
                                    {
                                        // Among parallel edges the lighter one ends Visited, and
                                        // on equal weights whichever was already Visited keeps it.
                                        // For example, with A (5) and B (3): the pass for A marks
                                        // A, and the pass for B sees A marked and B lighter, so it
                                        // moves the mark to B.
                                        if (tmpEdge.Visited)
                                        {
                                            if (tmpEdge.Weight > tmpE.Weight)
                                            {
                                                tmpEdge.Visited = false;
                                                tmpE.Visited = true;
                                            }
                                            else
                                                if (tmpEdge.Weight <= tmpE.Weight)
                                            {
                                                tmpEdge.Visited = true;
                                                tmpE.Visited = false;
                                            }
                                        }
                                        else if (tmpE.Visited)
                                        {
                                            if (tmpEdge.Weight < tmpE.Weight)
                                            {
                                                tmpEdge.Visited = true;
                                                tmpE.Visited = false;
                                            }
                                            else
                                               if (tmpEdge.Weight >= tmpE.Weight)
                                            {
                                                tmpEdge.Visited = false;
                                                tmpE.Visited = true;
                                            }
                                        }
                                        else
                                        {
                                            // Neither edge is marked yet, so tmpEdge takes the
                                            // mark for now, and the later pass with the roles
                                            // swapped may move it.
                                            tmpEdge.Visited = true;
                                        }
                                        t++;
                                    }
                                }
                                // With no parallel edge, a tmpEdge that joins the pair in either
                                // orientation is simply marked.
                                if (t == 0)
                                {
                                    if ((int.Parse(tmpEdge.SecondNode.Label) - 1 == j && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[j]) ||
                                        (int.Parse(tmpEdge.FirstNode.Label) - 1 == j && int.Parse(tmpEdge.SecondNode.Label) - 1 == parent[j]))
                                    {
                                        tmpEdge.Visited = true;
                                    }
                                }
                            }
                            else
                            {
                                // Directed mode does the same parallel-edge resolution, but only
                                // for edges whose first node is parent[j] and whose second node is
                                // j.
                                int t = 0;
                                foreach (Edge tmpE in Table.Edges)
                                {
                                    if (tmpEdge == tmpE) continue;
                                    if ((int.Parse(tmpEdge.SecondNode.Label) - 1 == j && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[j]) &&
                                        (int.Parse(tmpE.SecondNode.Label) - 1 == j && int.Parse(tmpE.FirstNode.Label) - 1 == parent[j]))
                                    {
                                        if (tmpEdge.Visited)
                                        {
                                            if (tmpEdge.Weight > tmpE.Weight)
                                            {
                                                tmpEdge.Visited = false;
                                                tmpE.Visited = true;
                                            }
                                            else
                                                if (tmpEdge.Weight <= tmpE.Weight)
                                            {
                                                tmpEdge.Visited = true;
                                                tmpE.Visited = false;
                                            }
                                        }
                                        else if (tmpE.Visited)
                                        {
                                            if (tmpEdge.Weight < tmpE.Weight)
                                            {
                                                tmpEdge.Visited = true;
                                                tmpE.Visited = false;
                                            }
                                            else
                                               if (tmpEdge.Weight >= tmpE.Weight)
                                            {
                                                tmpEdge.Visited = false;
                                                tmpE.Visited = true;
                                            }
                                        }
                                        else
                                        {
                                            tmpEdge.Visited = true;
                                        }
                                        t++;
                                    }
                                }
                                if (t == 0)
                                {
                                    if (int.Parse(tmpEdge.SecondNode.Label) - 1 == j && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[j])
                                    {
                                        tmpEdge.Visited = true;
                                    }
                                }
                            }
                        }
                        // Steps one vertex closer to source. Every vertex on a parent chain has a
                        // parent of its own until source, so j never becomes -1 here.
                        j = parent[j];
                    }
                }
            }
            else
            {
                // Single-target mode walks only from end. If end equals source the loop never runs
                // and nothing is marked.
                i = end;
                while (i != source)
                {
                    // The current vertex is marked before its parent is checked, so an unreachable
                    // end is still flagged Visited before the walk stops.
                    Table.Nodes[i].Visited = true;
                    foreach (Edge tmpEdge in Table.Edges)
                    {
                        if (Table.Directind == (int)DirectStatus.Undirected)
                        {
                            int t = 0;
                            foreach (Edge tmpE in Table.Edges)
                            {
                                if (tmpEdge == tmpE) continue;
                                if (((int.Parse(tmpEdge.SecondNode.Label) - 1 == i && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[i]) ||
                                    (int.Parse(tmpEdge.FirstNode.Label) - 1 == i && int.Parse(tmpEdge.SecondNode.Label) - 1 == parent[i])) &&
                                    ((int.Parse(tmpE.SecondNode.Label) - 1 == i && int.Parse(tmpE.FirstNode.Label) - 1 == parent[i]) ||
                                    (int.Parse(tmpE.FirstNode.Label) - 1 == i && int.Parse(tmpE.SecondNode.Label) - 1 == parent[i])))
                                {
                                    if (tmpEdge.Visited)
                                    {
                                        if (tmpEdge.Weight > tmpE.Weight)
                                        {
                                            tmpEdge.Visited = false;
                                            tmpE.Visited = true;
                                        }
                                        else
                                            if (tmpEdge.Weight <= tmpE.Weight)
                                        {
                                            tmpEdge.Visited = true;
                                            tmpE.Visited = false;
                                        }
                                    }
                                    else if (tmpE.Visited)
                                    {
                                        if (tmpEdge.Weight < tmpE.Weight)
                                        {
                                            tmpEdge.Visited = true;
                                            tmpE.Visited = false;
                                        }
                                        else
                                            if (tmpEdge.Weight >= tmpE.Weight)
                                        {
                                            tmpEdge.Visited = false;
                                            tmpE.Visited = true;
                                        }
                                    }
                                    else
                                    {
                                        tmpEdge.Visited = true;
                                    }
                                    t++;
                                }
                            }
                            if (t == 0)
                            {
                                if ((int.Parse(tmpEdge.SecondNode.Label) - 1 == i && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[i]) ||
                                        (int.Parse(tmpEdge.FirstNode.Label) - 1 == i && int.Parse(tmpEdge.SecondNode.Label) - 1 == parent[i]))
                                {
                                    tmpEdge.Visited = true;
                                }
                            }
                        }
                        else
                        {
                            int t = 0;
                            foreach (Edge tmpE in Table.Edges)
                            {
                                if (tmpEdge == tmpE) continue;
                                if ((int.Parse(tmpEdge.SecondNode.Label) - 1 == i && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[i]) &&
                                    (int.Parse(tmpE.SecondNode.Label) - 1 == i && int.Parse(tmpE.FirstNode.Label) - 1 == parent[i]))
                                {
                                    if (tmpEdge.Visited)
                                    {
                                        if (tmpEdge.Weight > tmpE.Weight)
                                        {
                                            tmpEdge.Visited = false;
                                            tmpE.Visited = true;
                                        }
                                        else
                                            if (tmpEdge.Weight <= tmpE.Weight)
                                        {
                                            tmpEdge.Visited = true;
                                            tmpE.Visited = false;
                                        }
                                    }
                                    else if (tmpE.Visited)
                                    {
                                        if (tmpEdge.Weight < tmpE.Weight)
                                        {
                                            tmpEdge.Visited = true;
                                            tmpE.Visited = false;
                                        }
                                        else
                                            if (tmpEdge.Weight >= tmpE.Weight)
                                        {
                                            tmpEdge.Visited = false;
                                            tmpE.Visited = true;
                                        }
                                    }
                                    else
                                    {
                                        tmpEdge.Visited = true;
                                    }
                                    t++;
                                }
                            }
                            if (t == 0)
                            {
                                if (int.Parse(tmpEdge.SecondNode.Label) - 1 == i && int.Parse(tmpEdge.FirstNode.Label) - 1 == parent[i])
                                {
                                    tmpEdge.Visited = true;
                                }
                            }
                        }
                    }
                    // Parent -1 before reaching source means end is not reachable from source. The
                    // walk stops after marking the vertices it did reach.
                    i = parent[i];
                    if (i == -1)
                    {
                        _isGraphConnected = false;
                        break;
                    }
                }
            }
           
        }
    }
}
