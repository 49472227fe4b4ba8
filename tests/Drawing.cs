using System.Windows;
using TordeDor.Model;
using TordeDor.Persistence;

namespace TordeDor.Tests
{
    /// <summary>
    /// Joins the model as MainWindow.Window_Loaded does and draws on it as the canvas handlers do.
    /// </summary>
    internal class Drawing
    {
        public readonly TordeDorMinDistanceAlgo Algo = new TordeDorMinDistanceAlgo();
        public readonly TordeDorModel Model;

        public Drawing(int directind = 0, int algoind = 0)
        {
            Model = new TordeDorModel(new TordeDorFileDataAccess(), Algo);
            Model.Table.Directind = directind;
            Model.Table.Algoind = algoind;
        }

        /// <summary>A left click on the canvas away from nodes and edges; null where it is refused.</summary>
        public Node ClickNode(double x, double y)
        {
            if (Model.OverlapsNodeorEdges(new Point(x, y))) return null;
            Node node = Model.CreateNode(new Point(x, y));
            Model.Table.AddNode(node);
            Model.Table.Count++;
            Model.ClearEdgeNodes();
            Model.Restart();
            return node;
        }

        /// <summary>Left clicks on two nodes, then the weight typed into the dialog.</summary>
        public Edge ClickEdge(Node first, Node second, double weight)
        {
            Model.AssignEndNodes(first.Center.X, first.Center.Y);
            Model.AssignEndNodes(second.Center.X, second.Center.Y);
            Edge edge = Model.CreateEdge(Model.EdgeNode1, Model.EdgeNode2, weight);
            Model.Table.AddEdge(edge);
            Model.Table.ListBoxElements.Add(Model.Table.Edges.Count + ". él súlya (" + first.Label + "=>" + second.Label + "): " + weight);
            first.Edges.Add(edge);
            if (Model.Table.Directind == 0) second.Edges.Add(edge);
            edge.GetCenter(); // painting the edge places its label there
            Model.ClearEdgeNodes();
            return edge;
        }

        /// <summary>Picks two nodes after the "Legrövidebb út" button.</summary>
        public void FindPath(Node start, Node end)
        {
            Model.FindMinDistance = true;
            Model.AssignEndNodes(start.Center.X, start.Center.Y);
            Model.AssignEndNodes(end.Center.X, end.Center.Y);
            Model.FindMinDistancePath(Model.EdgeNode1, Model.EdgeNode2);
        }
    }
}
