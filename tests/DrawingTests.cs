/*
 * Drives the model through the Drawing helper the way canvas clicks and toolbar buttons would. It
 * then checks the resulting graph table, hit tests, undo and redo history, and Visited marks. Each
 * test builds a fresh Drawing, so no model, table or algorithm state carries over between tests.
 * Click coordinates are chosen to fall just inside or just outside node circles of radius 15 and
 * the regions around edge labels.
 */
using System.Collections.Generic;
using System.Windows;
using TordeDor.Persistence;
using Xunit;

namespace TordeDor.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void ClickingTheCanvasDrawsNumberedNodesButNotOverNodesOrEdges()
        {
            var d = new Drawing();
            Node n1 = d.ClickNode(100, 100);
            Node n2 = d.ClickNode(200, 100);

            Assert.Equal("1", n1.Label);
            Assert.Equal("2", n2.Label);
            // Count runs one ahead of the last label: after nodes "1" and "2" it holds 3, the
            // label the next node would get.
            Assert.Equal(3, d.Model.Table.Count);
            // Location is the circle's top-left corner, 15 left of and above the clicked center,
            // so the diameter is 30.
            Assert.Equal(new Point(85, 85), n1.Location);
            Assert.Equal(new Point(100, 100), n1.Center);

            Edge edge = d.ClickEdge(n1, n2, 3);
            // (120,110) is about 22.4 from node 1's center, outside its radius of 15, yet it is
            // refused: the overlap check reaches farther than a click hit on the node does.
            Assert.Null(d.ClickNode(120, 110));                            // over node 1
            // A point 10 right of and 20 below the edge's label center still counts as over the
            // edge.
            Assert.Null(d.ClickNode(edge.Center.X + 10, edge.Center.Y + 20)); // over the edge label
            Assert.Equal(2, d.Model.Table.Nodes.Count);

            // (100,115) is exactly 15 from the center, equal to half the diameter, so HasPoint's
            // <= accepts it; at (100,116) the distance is 16 and it misses.
            Assert.True(d.Model.HasClickedOnNode(100, 115));
            Assert.Same(n1, d.Model.GetNodeAt(100, 115));
            Assert.False(d.Model.HasClickedOnNode(100, 116));
            Assert.Null(d.Model.GetNodeAt(100, 116));
        }

        /// <summary>
        /// Directind 0 is Undirected in DirectStatus, and only there does the reversed pair count
        /// as the same edge.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void ASecondEdgeBetweenTheSameNodesIsStacked(int directind, bool reverseStacks)
        {
            var d = new Drawing(directind);
            Node n1 = d.ClickNode(100, 100);
            Node n2 = d.ClickNode(200, 100);

            // A second click on the same node does not become the second end, so no edge can run
            // from a node to itself.
            d.Model.AssignEndNodes(100, 100);
            d.Model.AssignEndNodes(100, 100);
            Assert.Null(d.Model.EdgeNode2);
            d.Model.AssignEndNodes(200, 100);
            Assert.Same(n2, d.Model.EdgeNode2);
            // With no edge drawn yet, the pair is not stacked.
            Assert.False(d.Model.StackEdges());
            // ClearEdgeNodes resets picking, so the next AssignEndNodes starts a new pair.
            d.Model.ClearEdgeNodes();

            Edge edge = d.ClickEdge(n1, n2, 4);
            Assert.Same(n1, edge.FirstNode);
            // Each action pushes one history entry, so two nodes and an edge leave three.
            Assert.Equal(new List<int> { 2, 2, 1 }, d.Model.LastElement);
            // The list entry holds the edge's number by edge count, the end labels and the weight.
            Assert.Equal("1. él súlya (1=>2): 4", d.Model.Table.ListBoxElements[0]);

            d.Model.AssignEndNodes(100, 100);
            d.Model.AssignEndNodes(200, 100);
            Assert.True(d.Model.StackEdges());
            d.Model.ClearEdgeNodes();
            // The same pair is picked in reverse order.
            d.Model.AssignEndNodes(200, 100);
            d.Model.AssignEndNodes(100, 100);
            Assert.Equal(reverseStacks, d.Model.StackEdges());
        }

        [Fact]
        public void ClickingAStraightOrBentEdgeFindsIt()
        {
            var d = new Drawing();
            Node n1 = d.ClickNode(100, 100);
            Node n2 = d.ClickNode(200, 140);
            Edge edge = d.ClickEdge(n1, n2, 4);

            // For this straight edge, a click 10 right of and 5 below the label center (135,105)
            // hits the edge.
            Assert.Equal(new Point(135, 105), edge.GetCenter());
            Assert.True(d.Model.HasClickedOnEdge(145, 110));
            Assert.Same(edge, d.Model.GetEdgeAt(145, 110));

            // Once a curve point is set, GetCenter returns it, so the old hit point misses and a
            // point 20 below the new center hits.
            edge.CurvePoint = new Point(150, 250); // right-button drag
            Assert.Equal(new Point(150, 250), edge.GetCenter());
            Assert.Null(d.Model.GetEdgeAt(145, 110));
            Assert.Same(edge, d.Model.GetEdgeAt(150, 270));

            // The node-pair lookup ignores order while the graph is undirected; after switching to
            // directed, only first→second matches.
            Assert.Same(edge, d.Model.GetEdgeAt(n2, n1));
            d.Model.Table.Directind = 1;
            Assert.Null(d.Model.GetEdgeAt(n2, n1));
            Assert.Same(edge, d.Model.GetEdgeAt(n1, n2));
        }

        [Fact]
        public void UndoAndRedoTakeBackAndRestoreNodesAndEdges()
        {
            var d = new Drawing();
            Node n1 = d.ClickNode(100, 100);
            Node n2 = d.ClickNode(200, 100);
            Edge edge = d.ClickEdge(n1, n2, 4);

            // The first undo removes the edge and its list entry, and the second removes node 2,
            // dropping Count back to 2.
            d.Model.returnButtonClicked();
            Assert.Empty(d.Model.Table.Edges);
            Assert.Empty(d.Model.Table.ListBoxElements);
            d.Model.returnButtonClicked();
            Assert.Equal(new[] { n1 }, d.Model.Table.Nodes);
            Assert.Equal(2, d.Model.Table.Count);
            // Undo pops from the end of LastElement, {2,2,1}, onto ForwardElement in the order
            // taken back, giving {1,2}.
            Assert.Equal(new List<int> { 2 }, d.Model.LastElement);
            Assert.Equal(new List<int> { 1, 2 }, d.Model.ForwardElement);

            // Redo replays in the reverse of undo order, node then edge, and restores the same
            // instances.
            d.Model.forwardButtonClicked();
            Assert.Equal(new[] { n1, n2 }, d.Model.Table.Nodes);
            Assert.Equal(3, d.Model.Table.Count);
            d.Model.forwardButtonClicked();
            Assert.Equal(new[] { edge }, d.Model.Table.Edges);
            Assert.Equal(new[] { "1. él súlya (1=>2): 4" }, d.Model.Table.ListBoxElements);
            Assert.Equal(new List<int> { 2, 2, 1 }, d.Model.LastElement);
            Assert.Empty(d.Model.ForwardElement);
        }

        [Fact]
        public void GoingUndirectedKeepsTheLighterOfOppositeEdgesAndMergesEqualOnes()
        {
            var d = new Drawing(1);
            Node n1 = d.ClickNode(100, 100);
            Node n2 = d.ClickNode(200, 100);
            Node n3 = d.ClickNode(300, 100);
            // Four directed edges: 1→2 weight 3, 2→1 weight 5, and the equal pair 2→3 and 3→2,
            // both weight 2.
            Edge light = d.ClickEdge(n1, n2, 3);
            d.ClickEdge(n2, n1, 5);
            d.ClickEdge(n2, n3, 2);
            d.ClickEdge(n3, n2, 2);

            // Changing Directind alone leaves the opposite edges in place, and they now count as
            // stacked.
            d.Model.Table.Directind = 0;
            Assert.True(d.Model.StackedEdges());
            d.Model.DeleteStackedEdges();

            Assert.False(d.Model.StackedEdges());
            Assert.Equal(2, d.Model.Table.Edges.Count);
            // The lighter edge of weight 3 stays first, and the weight-5 edge is gone; the equal
            // pair becomes one edge kept in the 2→3 direction that was drawn first.
            Assert.Same(light, d.Model.Table.Edges[0]);
            Edge merged = d.Model.Table.Edges[1];
            Assert.Equal(2, merged.Weight);
            Assert.Same(n2, merged.FirstNode);
            Assert.Same(n3, merged.SecondNode);
        }

        [Fact]
        public void SwitchingDirectionWithAutomaticDeletionEmptiesEdgesAndHistory()
        {
            var d = new Drawing();
            Node n1 = d.ClickNode(100, 100);
            Node n2 = d.ClickNode(200, 100);
            d.ClickEdge(n1, n2, 4);
            // The undo and redraw put entries into the history before the direction switch.
            d.Model.returnButtonClicked();
            d.ClickEdge(n1, n2, 4);

            d.Model.Delautoedge = true;
            // With Delautoedge set, the switch removes every edge and wipes both history lists, so
            // the redo that follows brings nothing back and the nodes stay.
            d.Model.directedComboBoxSelectionChanged();

            Assert.Empty(d.Model.Table.Edges);
            Assert.Empty(n1.Edges);
            Assert.Empty(n2.Edges);
            Assert.Empty(d.Model.Table.ListBoxElements);
            Assert.Empty(d.Model.LastElement);
            Assert.Empty(d.Model.ForwardElement);
            d.Model.forwardButtonClicked();
            Assert.Empty(d.Model.Table.Edges);
            Assert.Equal(2, d.Model.Table.Nodes.Count);
        }

        [Fact]
        public void RestartClearsMarksAndModesAndClearStartsANewGraph()
        {
            var d = new Drawing();
            Node n1 = d.ClickNode(100, 100);
            Node n2 = d.ClickNode(200, 100);
            Edge edge = d.ClickEdge(n1, n2, 4);
            d.FindPath(n1, n2);
            // Set by hand so the test can see Restart clearing both mode flags.
            d.Model.FindAllMinDistance = true;
            Assert.True(n2.Visited && edge.Visited);

            d.Model.Restart();
            Assert.False(n1.Visited || n2.Visited || edge.Visited);
            Assert.False(d.Model.FindMinDistance || d.Model.FindAllMinDistance);

            // Clear also resets numbering, so the next node is labeled "1" again.
            d.Model.Clear();
            Assert.Empty(d.Model.Table.Nodes);
            Assert.Empty(d.Model.Table.Edges);
            Assert.Empty(d.Model.Table.ListBoxElements);
            Assert.Empty(d.Model.LastElement);
            Assert.Equal("1", d.ClickNode(100, 100).Label);
        }
    }
}
