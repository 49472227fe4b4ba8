/*
 * Round-trips graphs through the text file written by SaveGraphAsync and read by LoadGraphAsync.
 * The tests check the file's exact lines and how loading rebuilds nodes, edges, the nodes' edge
 * lists and the edge list box. They also check which failures surface as TordeDorDataException.
 * Each test gets its own temporary file from the field initializer and deletes it in Dispose. The
 * constructor sets a Hungarian culture before any test body runs, and a theory may then override
 * the thread culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using TordeDor.Persistence;
using Xunit;

namespace TordeDor.Tests
{
    public class FileTests : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file, and xUnit builds a new instance for each
        /// test, so tests never share a file.
        /// </summary>
        private readonly String _path = Path.GetTempFileName();

        public FileTests()
        {
            // The program assumes a decimal-comma culture, as on a Hungarian system.
            CultureInfo hu = new CultureInfo("hu-HU");
            // The default culture covers threads started later, and the next line covers the
            // thread already running the test.
            CultureInfo.DefaultThreadCurrentCulture = hu;
            Thread.CurrentThread.CurrentCulture = hu;
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        // The file keeps its decimal commas under a decimal-point culture too.
        [Theory]
        [InlineData("hu-HU")]
        [InlineData("en-US")]
        public async Task ASavedGraphLoadsBackAsItWas(String culture)
        {
            // The culture for this run is set before any drawing; Drawing(1, 2) makes the graph
            // directed, with algoind 2.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            var d = new Drawing(1, 2);
            Node n1 = d.ClickNode(100, 100), n2 = d.ClickNode(200, 100), n3 = d.ClickNode(150, 200);
            d.ClickEdge(n1, n2, 2.5);
            d.ClickEdge(n2, n3, -1).CurvePoint = new Point(180, 160.5);
            await d.Model.SaveGraphAsync(_path);

            // Header: node count, edge count, algoind, then directind. Node lines hold location
            // and center as x;y, then label and diameter. Edge lines hold the two end labels, the
            // weight and the curve point, with -1;-1 for an unbent edge. The commas stay under
            // en-US too.
            Assert.Equal(new[] { "3 2 2 1", "85;85 100;100 1 30", "185;85 200;100 2 30", "135;185 150;200 3 30",
                                 "1 2 2,5 -1;-1", "2 3 -1 180;160,5" }, File.ReadAllLines(_path));

            var loaded = new Drawing();
            await loaded.Model.LoadGraphAsync(_path);
            GraphTable table = loaded.Model.Table;
            Assert.Equal(new[] { "1", "2", "3" }, table.Nodes.Select(n => n.Label));
            Assert.Equal(new Point(135, 185), table.Nodes[2].Location);
            Assert.Equal(new Point(150, 200), table.Nodes[2].Center);
            Assert.Equal(30, table.Nodes[2].Diameter);
            // Count after loading is 4, one past the three labels.
            Assert.Equal(4, table.Count);
            Assert.Equal(2, table.Algoind);
            Assert.Equal(1, table.Directind);
            Assert.Same(table.Nodes[0], table.Edges[0].FirstNode);
            Assert.Same(table.Nodes[2], table.Edges[1].SecondNode);
            Assert.Equal(2.5, table.Edges[0].Weight);
            Assert.Equal(new Point(-1, -1), table.Edges[0].CurvePoint);
            Assert.Equal(new Point(180, 160.5), table.Edges[1].CurvePoint);
            // The list box is rebuilt on load; 2.5 is concatenated under the current culture, so
            // the expected text follows the culture while the file keeps its comma.
            Assert.Equal(new[] { "1. él súlya (1=>2): " + 2.5, "2. él súlya (2=>3): -1" }, table.ListBoxElements);
            // In a directed graph, each edge sits only in its first node's list, so node 3 has
            // none.
            Assert.Equal(new[] { table.Edges[0] }, table.Nodes[0].Edges);
            Assert.Equal(new[] { table.Edges[1] }, table.Nodes[1].Edges);
            Assert.Empty(table.Nodes[2].Edges);
        }

        [Fact]
        public async Task AnUndirectedFileWithDotsAndNoCurvePointLoads()
        {
            // The edge line has only three fields and the numbers use dots; header directind 0
            // overrides the directed Drawing.
            File.WriteAllLines(_path, new[] { "2 1 0 0", "85.5;85 100.5;100 1 30", "185;85 200;100 2 30", "1 2 3.5" });
            var d = new Drawing(1);
            await d.Model.LoadGraphAsync(_path);

            GraphTable table = d.Model.Table;
            Assert.Equal(new Point(85.5, 85), table.Nodes[0].Location);
            Assert.Equal(3.5, table.Edges[0].Weight);
            // A missing curve field loads as (-1,-1).
            Assert.Equal(new Point(-1, -1), table.Edges[0].CurvePoint);
            // An undirected file puts the edge on both of its end nodes.
            Assert.Equal(new[] { table.Edges[0] }, table.Nodes[0].Edges);
            Assert.Equal(new[] { table.Edges[0] }, table.Nodes[1].Edges);
        }

        [Fact]
        public async Task AMissingOrMalformedFileIsADataError()
        {
            var d = new Drawing();
            await Assert.ThrowsAsync<TordeDorDataException>(() => d.Model.LoadGraphAsync(_path + ".missing"));

            // The edge names node 9, but only one node exists.
            File.WriteAllLines(_path, new[] { "1 1 0 0", "85;85 100;100 1 30", "1 9 3" });
            await Assert.ThrowsAsync<TordeDorDataException>(() => d.Model.LoadGraphAsync(_path));

            // The node count is not a number.
            File.WriteAllLines(_path, new[] { "egy 0 0 0" });
            await Assert.ThrowsAsync<TordeDorDataException>(() => d.Model.LoadGraphAsync(_path));

            // Saving into a directory that does not exist fails as a data error too.
            await Assert.ThrowsAsync<TordeDorDataException>(() => d.Model.SaveGraphAsync(Path.Combine(_path + ".missing", "graf.txt")));
        }
    }
}
