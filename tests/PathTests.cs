/*
 * Runs shortest-path searches through the Drawing helper for each algorithm index. The tests check
 * the distances left in MDisarray, indexed by node order, and the Visited marks on the chosen
 * path's nodes and edges. They also check the connected and negative-cycle flags. Graph builds one
 * undirected fixture, and the other tests draw small graphs with arrows, negative weights, cycles
 * or parallel edges.
 */
using System.Linq;
using System.Threading.Tasks;
using TordeDor.Persistence;
using Xunit;

namespace TordeDor.Tests
{
    public class PathTests
    {
        // 1 -1- 2 -2- 3 -1- 4 and 1 -5- 3; node 5 stands alone.
        private static (Drawing, Node[], Edge[]) Graph(int algoind)
        {
            // Directind 0 makes the graph undirected, so each edge can be walked both ways.
            var d = new Drawing(0, algoind);
            Node[] n = { d.ClickNode(100, 100), d.ClickNode(200, 100), d.ClickNode(300, 100), d.ClickNode(400, 100), d.ClickNode(500, 300) };
            Edge[] e = { d.ClickEdge(n[0], n[1], 1), d.ClickEdge(n[1], n[2], 2), d.ClickEdge(n[0], n[2], 5), d.ClickEdge(n[2], n[3], 1) };
            return (d, n, e);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void TheShortestPathBetweenTwoNodesIsMeasuredAndMarked(int algoind)
        {
            var (d, n, e) = Graph(algoind);
            d.FindPath(n[0], n[3]);

            Assert.True(d.Model.CanPaint);
            // 1→2→3→4 costs 1+2+1 = 4, which beats 5+1 = 6 over the direct 1–3 edge, so that edge
            // stays unmarked.
            Assert.Equal(4, d.Algo.MDisarray[3]);
            Assert.Equal(new[] { true, true, true, true, false }, n.Select(x => x.Visited));
            Assert.Equal(new[] { true, true, false, true }, e.Select(x => x.Visited));
            // The flag stays true even though node 5 is isolated, because end node 4 was reached;
            // compare AnUnreachableEndClearsConnected.
            Assert.True(d.Algo.MisGraphConnected);
            Assert.False(d.Algo.MisGraphContainsCircle);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void AllShortestPathsFromANodeAreMeasured(int algoind)
        {
            var (d, n, e) = Graph(algoind);
            d.Model.FindAllMinDistance = true;
            // Only the first end is picked, and the search runs from it alone.
            d.Model.AssignEndNodes(n[0].Center.X, n[0].Center.Y);
            d.Model.FindAllMinDistancePath(d.Model.EdgeNode1);

            // Node 3 gets 1+2 = 3, not 5; the isolated node keeps double.MaxValue.
            Assert.Equal(new[] { 0, 1, 3, 4, double.MaxValue }, d.Algo.MDisarray);
            Assert.Equal(new[] { true, true, true, true, false }, n.Select(x => x.Visited));
            Assert.Equal(new[] { true, true, false, true }, e.Select(x => x.Visited));
        }

        [Fact]
        public void DijkstraFollowsTheArrowsOfADirectedGraph()
        {
            // The arrows are 1→2, 3→1 and 3→2, so from node 1 only the weight-5 edge leads out,
            // and node 3 stays at double.MaxValue.
            var d = new Drawing(1, 0);
            Node n1 = d.ClickNode(100, 100), n2 = d.ClickNode(200, 100), n3 = d.ClickNode(150, 200);
            Edge e12 = d.ClickEdge(n1, n2, 5);
            Edge e31 = d.ClickEdge(n3, n1, 1);
            Edge e32 = d.ClickEdge(n3, n2, 1);
            d.FindPath(n1, n2);

            Assert.Equal(5, d.Algo.MDisarray[1]);
            Assert.Equal(double.MaxValue, d.Algo.MDisarray[2]);
            Assert.True(e12.Visited);
            Assert.False(n3.Visited || e31.Visited || e32.Visited);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void BellmanFordTakesANegativeDirectedEdge(int algoind)
        {
            var d = new Drawing(1, algoind);
            Node n1 = d.ClickNode(100, 100), n2 = d.ClickNode(200, 100), n3 = d.ClickNode(150, 200);
            Edge e12 = d.ClickEdge(n1, n2, 4);
            Edge e13 = d.ClickEdge(n1, n3, 1);
            // 1→3→2 costs 1 + (-2) = -1, below the direct 4.
            Edge e32 = d.ClickEdge(n3, n2, -2);
            d.FindPath(n1, n2);

            Assert.Equal(-1, d.Algo.MDisarray[1]);
            Assert.True(n3.Visited && e13.Visited && e32.Visited);
            Assert.False(e12.Visited);
        }

        // An undirected negative edge, which a loaded file can hold, is a cycle too.
        [Theory(Timeout = 10000)]
        [InlineData(1, 1)]
        [InlineData(2, 1)]
        [InlineData(1, 0)]
        [InlineData(2, 0)]
        public async Task BellmanFordFindsANegativeCycle(int algoind, int directind)
        {
            // The cycle 1→2→3→1 sums to 1-3+1 = -1. Undirected, crossing the -3 edge there and
            // back also loses 6 per round trip.
            var d = new Drawing(directind, algoind);
            Node n1 = d.ClickNode(100, 100), n2 = d.ClickNode(200, 100), n3 = d.ClickNode(150, 200);
            d.ClickEdge(n1, n2, 1);
            d.ClickEdge(n2, n3, -3);
            d.ClickEdge(n3, n1, 1);
            // Task.Run makes the test async, which xUnit needs before it enforces the Timeout. A
            // search that never stops then fails instead of hanging.
            await Task.Run(() => d.FindPath(n1, n3));

            Assert.True(d.Algo.MisGraphContainsCircle);
            Assert.False(n3.Visited);
        }

        // Parallel edges, as a loaded file can hold: the lightest one counts, wherever it is listed.
        [Theory]
        [InlineData(0, 0)]
        [InlineData(0, 1)]
        [InlineData(2, 0)]
        [InlineData(2, 1)]
        public void TheLightestOfParallelEdgesIsTaken(int algoind, int directind)
        {
            var d = new Drawing(directind, algoind);
            Node n1 = d.ClickNode(100, 100), n2 = d.ClickNode(200, 100);
            // ClickEdge skips the StackEdges check, so three parallel edges with weights 5, 1 and
            // 3 exist. The lightest one sits in the middle, so neither the first nor the last
            // listed edge is the one that should win.
            d.ClickEdge(n1, n2, 5);
            Edge light = d.ClickEdge(n1, n2, 1);
            d.ClickEdge(n1, n2, 3);
            d.FindPath(n1, n2);

            Assert.Equal(1, d.Algo.MDisarray[1]);
            Assert.True(light.Visited);
        }

        [Fact]
        public void AnUnreachableEndClearsConnected()
        {
            var (d, n, e) = Graph(0);
            // Node 5 has no edges, so the end cannot be reached.
            d.FindPath(n[0], n[4]);

            Assert.False(d.Algo.MisGraphConnected);
            Assert.Equal(double.MaxValue, d.Algo.MDisarray[4]);
        }
    }
}
