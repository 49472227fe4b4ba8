namespace TordeDor.Persistence
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using System.Globalization;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// TordeDor fájlkezelő.
    /// </summary>
    public class TordeDorFileDataAccess : ITordeDorDataAccess
    {
        /// <summary>
        /// The file's decimal-comma format, whatever the system's culture: numbers such as 2,5 and
        /// points as "x;y".
        /// </summary>
        private static readonly CultureInfo _fileCulture = CultureInfo.GetCultureInfo("hu-HU");

        /// <summary>
        /// TordeDor fájl beolvasása.
        /// </summary>
        /// <param name="path">Elérési út.</param>
        /// <returns>Beolvasott TordeDor tábla.</returns>
        public async Task<GraphTable> LoadAsync(String path)
        {
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    //beolvassa a gráf csúcsainak számát
                    String line = await reader.ReadLineAsync();
                    // The header holds four space-separated integers in the order SaveAsync writes
                    // them: node count, edge count, algorithm index, direction index.
                    String[] numbers = line.Split(' ');
                    Int32 n = Int32.Parse(numbers[0]); //gráf csúcsainak száma

                    //beolvassa a gráf éleinek számát
                    Int32 m = Int32.Parse(numbers[1]); //gráf éleinek száma

                    //az algoritmus indexének és az irányítottsági indexnek beolvasása
                    Int32 aind = Int32.Parse(numbers[2]); //algoritmus indexe
                    Int32 dind = Int32.Parse(numbers[3]); //irányítottsági index

                    //gráf létrehozása a beolvasott értékekkel
                    GraphTable table = new GraphTable();

                    for (Int32 i = 0; i < n; i++)
                    {
                        //tábla csúcsainak beolvasása a fájlból és hozzáadása a táblához
                        line = await reader.ReadLineAsync();
                        // Points are written as "x;y" in the file's decimal-comma format, so
                        // ';' becomes a space. This gives six fields: location x and y, center x
                        // and y, label, diameter.
                        numbers = line.Replace(';', ' ').Split(' ');

                        // Dots are turned into commas before parsing, so coordinates are read as
                        // decimal-comma numbers.
                        Node newNode = new Node(new Point(Double.Parse(numbers[0].Replace('.', ','), _fileCulture), Double.Parse(numbers[1].Replace('.', ','), _fileCulture)),
                                                new Point(Double.Parse(numbers[2].Replace('.', ','), _fileCulture), Double.Parse(numbers[3].Replace('.', ','), _fileCulture)),
                                                numbers[4], Double.Parse(numbers[5], _fileCulture));
                        table.AddNode(newNode);
                    }

                    //ezt azért kell, mert különben az első felvett csúcsot nem jeleníti meg a mezőben
                    table.Count = table.Nodes.Count + 1;

                    // algoritmus és irányítottsági index beállítása
                    table.Algoind = aind;
                    table.Directind = dind;

                    // Only the count matters here: exactly m edge lines follow the n node lines.
                    for (Int32 i = n; i < n + m; i++)
                    {
                        //éleinek beolvasása a fájlból és hozzáadása a táblához
                        line = await reader.ReadLineAsync();
                        numbers = line.Replace(';', ' ').Split(' ');

                        // Endpoints are looked up by label among the nodes already read. An
                        // unknown label gives null, the list entry below then throws, and the load
                        // ends in TordeDorDataException.
                        Edge newEdge = new Edge(table.Nodes.Find(x => x.Label == numbers[0]),
                                                table.Nodes.Find(x => x.Label == numbers[1]),
                                                Double.Parse(numbers[2].Replace('.', ','), _fileCulture));

                        //megnézi, hogy a fájlból jött-e be görbítési pont, ha nem, akkor a negatív default értéket betölti
                        try 
                        {
                            // Fields 3 and 4 are the curve point's x and y.
                            newEdge.CurvePoint = new Point(Double.Parse(numbers[3].Replace('.', ','), _fileCulture), Double.Parse(numbers[4].Replace('.', ','), _fileCulture));
                        }
                        catch
                        {
                            newEdge.CurvePoint = new Point(-1, -1);
                        }                            

                        table.AddEdge(newEdge);

                        // Edges.Count is read after the add, so entries are numbered from 1, e.g.
                        // "1. él súlya (1=>2): 5".
                        table.ListBoxElements.Add(table.Edges.Count + ". él súlya (" + newEdge.FirstNode.Label + "=>" + newEdge.SecondNode.Label + "): " + newEdge.Weight.ToString());

                        // Both endpoint lists hold the same Edge object, so a change made through
                        // one node shows through the other.
                        if (dind == 0) // irányítatlan, mindkettőhöz lehet adni
                        {
                            table.Nodes.Find(x => x.Label == numbers[0]).Edges.Add(newEdge);
                            table.Nodes.Find(x => x.Label == numbers[1]).Edges.Add(newEdge);

                        }
                        else // irányított, csak az elsőhöz 
                        {
                            table.Nodes.Find(x => x.Label == numbers[0]).Edges.Add(newEdge);
                        }
                    }
                    return table;
                }
            }
            catch // hiba esetén 
            {
                // Any failure, from a missing file to a short or malformed line, surfaces as this
                // one exception type with no inner exception.
                throw new TordeDorDataException();
            }
        }

        /// <summary>
        /// TordeDor fájl mentése.
        /// </summary>
        /// <param name="path">Elérési út.</param>
        /// <param name="table">TordeDor tábla.</param>
        public async Task SaveAsync(String path, GraphTable table)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(path))
                {
                    // kiírja a csúcsok számát, éleinek számát, és a gráf irányítottsági, illetve az algoritmus indexét
                    writer.Write(table.Nodes.Count);
                    // This order must match the header parsing in LoadAsync.
                    await writer.WriteAsync(" " + table.Edges.Count);
                    await writer.WriteAsync(" " + table.Algoind);
                    await writer.WriteAsync(" " + table.Directind);
                    await writer.WriteLineAsync();

                    // korábban létrehozott csúcsok kiírása a fájlba
                    foreach (Node currentnode in table.Nodes)
                    {
                        // Labels must not contain spaces or ';', since LoadAsync splits on both.
                        await writer.WriteAsync(currentnode.Location.ToString(_fileCulture) + " " + currentnode.Center.ToString(_fileCulture) + " " + currentnode.Label + " " + currentnode.Diameter.ToString(_fileCulture));
                        await writer.WriteLineAsync();
                    }
                    // korábban létrehozott élek kiírása a fájlba
                    foreach (Edge currentedge in table.Edges)
                    {
                        // Edges come after all nodes because loading resolves endpoints by label.
                        // The curve point is always written, so saved files always carry fields 3
                        // and 4.
                        await writer.WriteAsync(currentedge.FirstNode.Label + " " + currentedge.SecondNode.Label + " " + currentedge.Weight.ToString(_fileCulture) + " " + currentedge.CurvePoint.ToString(_fileCulture));
                        await writer.WriteLineAsync();
                    }

                }
            }
            catch // hiba esetén 
            {
                throw new TordeDorDataException();
            }
        }
    }
}
