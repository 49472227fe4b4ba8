/*
 * Drives a WPF graph editor. Left clicks on the canvas create, delete or reweight nodes and edges,
 * or pick endpoints for a shortest-path run, while buttons, combo boxes and file dialogs switch
 * modes, undo or redo, save and load. Graph state lives in the model's Table (Nodes, Edges and the
 * ListBoxElements strings mirrored into distanceList), and mode flags on the model such as Del,
 * FindMinDistance and FindAllMinDistance decide what the next left click does. Most changes follow
 * the same order: update Table and each node's own Edges list, clear drawingCanvas, then call
 * PaintAllNodes and PaintAllEdges to rebuild every shape from the model. Run results are read back
 * from the shared TordeDorMinDistanceAlgo instance, and a one-second DispatcherTimer shows the
 * clock and enables undo and redo from the model's LastElement and ForwardElement counts.
 */
using TordeDor.Model;
using TordeDor.Persistence;
using TordeDor.View;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace TordeDor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region Fields

        /// <summary>
        /// Fill for nodes, and stroke and label background for edges, whose Visited flag is false.
        /// It is created in Window_Loaded, so any painting before that handler runs would meet a
        /// null brush.
        /// </summary>
        private SolidColorBrush _unvisitedBrush;
        /// <summary>
        /// Same role for shapes whose Visited flag is true. DrawLinkArrow does not use these fields
        /// and takes Brushes.Green and Brushes.Black directly.
        /// </summary>
        private SolidColorBrush _visitedBrush;
        /// <summary>
        /// Handed to TordeDorModel in Window_Loaded. This window does not call it directly.
        /// </summary>
        private ITordeDorDataAccess _dataAccess; // adatelérés
        /// <summary>
        /// Shared between the model and this window. The model receives it in its constructor, and
        /// PaintMinDistancePath and PaintAllMinDistancePath read its MisGraphContainsCircle,
        /// MisGraphConnected and MDisarray after a run, then reset both flags after a failed one.
        /// </summary>
        private TordeDorMinDistanceAlgo _tordeDorMinDistanceAlgo;
        /// <summary>
        /// Ticks once a second to show the clock and to enable or disable the undo and redo
        /// buttons. Save, load and exit stop it while their dialogs are open and restart it only if
        /// it had been running.
        /// </summary>
        private DispatcherTimer dispatcherTimer; // ido
        /// <summary>
        /// Holds the graph (Table), the undo and redo lists and the mode flags. Nearly every
        /// handler reads or changes it, so it must exist before those events fire, which
        /// Window_Loaded arranges.
        /// </summary>
        private TordeDorModel _model; // model

        #endregion

        #region Constructor
        /// <summary>
        /// Builds the XAML tree and sets the window icon. The model and timer are created later, in
        /// Window_Loaded, not here.
        /// </summary>
        public MainWindow()   // Konstruktor
        {

            InitializeComponent();

            // Pack URI pointing at an icon resource in the application assembly, which
            // BitmapFrame.Create then decodes.
            Uri iconUri = new Uri("pack://application:,,,/Charts Line chart.ico", UriKind.RelativeOrAbsolute);
            this.Icon = BitmapFrame.Create(iconUri);
        }

        #endregion

        #region EventHandlers
        /// <summary>
        /// Wires the window's collaborators in a fixed order: data access and algorithm first, then
        /// the model that takes both, then the timer, brushes and combo boxes. Setting
        /// SelectedIndex on the combo boxes raises their SelectionChanged handlers, which
        /// dereference _model, so the model has to be built before those lines run.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)   // Listener figyelo
        {
            _dataAccess = new TordeDorFileDataAccess(); // példányosítás

            _tordeDorMinDistanceAlgo = new TordeDorMinDistanceAlgo();
            _model = new TordeDorModel(_dataAccess, _tordeDorMinDistanceAlgo);

            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();  // dispatcheTimer data refresh
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            // TimeSpan(0, 0, 1) is one second, so the clock label and the undo and redo buttons
            // can lag a change by up to one second.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 1);  // Interval  frissítési idő

            // Puts the canvas at the bottom of the stacking order (0), below inputGrid (4). Inside
            // the canvas, edges use 1, node circles and weight labels use 2, and node labels use
            // 3.
            drawingCanvas.SetValue(Panel.ZIndexProperty, 0); // Sorba helyezés Zindex

            inputGrid.SetValue(Panel.ZIndexProperty, 4); // Sorba helyezés Zindex

            _unvisitedBrush = new SolidColorBrush(Colors.Black); // nem meglátogatott csúcsok éllek
            _visitedBrush = new SolidColorBrush(Colors.Green); // meglátogatott csúcsok éllek
            
            // Item order fixes the meaning of Algoind: 0 Dijkstra, 1 Bellman-Ford, 2 Bellman-Ford
            // FIFO. createEdgeBtn_Click and wMinDistanceComboBox_SelectionChanged treat 0 as the
            // choice that forbids negative weights.
            wMinDistanceComboBox.Items.Add("Dijkstra");
            wMinDistanceComboBox.Items.Add("Bellman-Ford");
            wMinDistanceComboBox.Items.Add("Bellman-Ford FIFO");   
            // Raises wMinDistanceComboBox_SelectionChanged with the model's initial Algoind.
            wMinDistanceComboBox.SelectedIndex = _model.Table.Algoind;  // default algoritmus

            // Index 0 is undirected and 1 is directed. Handlers compare
            // directedComboBox.SelectedIndex with 0 and store it as DirectStatus.Undirected or
            // DirectStatus.Directed.
            directedComboBox.Items.Add("Irányítatlan");
            directedComboBox.Items.Add("Irányított");
            // Raises directedComboBox_SelectionChanged. With no edges yet, that handler only
            // stores the index in Directind.
            directedComboBox.SelectedIndex = _model.Table.Directind; // default irány

            dispatcherTimer.Start(); // elindítja a timert
           
        }


        /// <summary>
        /// Central left-click dispatcher. A click on a node deletes it (Del mode), starts a
        /// shortest-path run, or records it as an edge endpoint. A click on an edge deletes it or
        /// asks for a new weight, and a click on empty space adds a node. Node hits are tested
        /// before edge hits, so a node drawn over an edge wins. The redo list is cleared at the end
        /// of the handler.
        /// </summary>
        private void drawingCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (e.LeftButton == MouseButtonState.Released)
            {

                statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";
                // Removes the all-distances table left by an earlier PaintAllMinDistancePath run.
                // Rows and columns are cleared too, so the next run starts from an empty grid.
                dataDistanceGrid.Children.Clear();
                dataDistanceGrid.RowDefinitions.Clear();
                dataDistanceGrid.ColumnDefinitions.Clear();
                // Re-enables the run buttons that PaintMinDistancePath and PaintAllMinDistancePath
                // disable after a successful run.
                findAllMinDistanceBtn.IsEnabled = true;
                findMinDistanceBtn.IsEnabled = true;

                Point position = e.GetPosition(drawingCanvas);

                if (_model.HasClickedOnNode(position.X, position.Y))   // ha jelenlegi pozicióban van csúcs
                {


                    // Delete mode is one-shot: del_Click sets it, and the end of this branch
                    // switches it off.
                    if (_model.Del)   // ha csúcs Delete parancs érvekny van
                    {

                        // Lekérjuk a csúcsot  megadott pozicióból

                        Node currentNode = _model.GetNodeAt(position.X, position.Y);

                        // Removes the list entries of the edges touching the node before the edges
                        // themselves go. Entries are matched by the prefix "(i + 1). él súlya ",
                        // and i is still the edge's position at this point. Example: if Edges[2]
                        // touches the node, the entry starting with "3. él súlya " is removed.
                        for (int i = 0; i < _model.Table.Edges.Count; i++)
                        {
                            if (_model.Table.Edges[i].FirstNode == currentNode || _model.Table.Edges[i].SecondNode == currentNode)
                            {
                                _model.Table.ListBoxElements.Remove(_model.Table.ListBoxElements.Find(a => a.StartsWith((i + 1).ToString() + ". él súlya ")));
                            }
                        }

                        // törli az éleket ahol benne van ez a csúcs
                        _model.Table.Edges.RemoveAll(a => a.SecondNode == currentNode || a.FirstNode == currentNode);

                        // törli a csúcs szomszédjait

                        foreach (Node node in _model.Table.Nodes)
                        {
                            // Prunes every node's adjacency list of edges that are no longer in
                            // Table.Edges, since the per-node lists are kept separately from the
                            // table list.
                            node.Edges.RemoveAll(a => !_model.Table.Edges.Contains(a));

                            // Labels are parsed as integers and kept contiguous from 1, so every
                            // node labelled above the deleted one moves down by one. Example:
                            // deleting node 2 of nodes 1 to 4 turns 3 into 2 and 4 into 3.
                            // Shortest-path results are read at index label minus one, so gaps
                            // would shift them.
                            if (int.Parse(node.Label) > int.Parse(currentNode.Label))
                            {
                                int newlabel = int.Parse(node.Label) - 1;

                                node.Label = newlabel.ToString();                      
                     
                            }
                        }
                        


                        _model.Table.Nodes.Remove(currentNode);
                        // Count is a separate node counter kept in step with Nodes. Node creation
                        // increments it, and the canvas click's 30-node check reads it.
                        _model.Table.Count--;

                        // Clears the whole canvas. The repaint after the list rewrite draws the
                        // graph without the removed node.
                        drawingCanvas.Children.Clear();

                        // distanceList is emptied here and refilled entry by entry in the loop
                        // below.
                        distanceList.Items.Clear();

                        // Rewrites each remaining entry from the edge at the same position, so its
                        // number, endpoint labels (now renumbered) and weight match Edges again.
                        // The text is split on '.', then ':', then '(' and rebuilt. Example: "5.
                        // él súlya (4=>6): 7" for Edges[2], whose nodes became 3 and 5, turns into
                        // "3. él súlya (3=>5): 7".
                        for (int i = 0; i < _model.Table.Edges.Count; i++)
                        {

                            string[] s = _model.Table.ListBoxElements[i].Split('.');
                            s[0] = (i + 1).ToString();
                            string[] s1 = s[1].Split(':');
                            string[] s1x = s1[0].Split('(');
                            s1x[1] = _model.Table.Edges[i].FirstNode.Label + "=>" + _model.Table.Edges[i].SecondNode.Label + ")";
                            s1[0] = String.Join("(", s1x);
                            s1[1] = _model.Table.Edges[i].Weight.ToString();
                            s[1] = String.Join(": ", s1);
                            _model.Table.ListBoxElements[i] = String.Join(".", s);
                            distanceList.Items.Add(_model.Table.ListBoxElements[i]);

                        }

                        // Full repaint of the cleared canvas, so the removed node and its edges
                        // disappear from the drawing.
                        _model.Restart();
                        PaintAllNodes();
                        PaintAllEdges();

                        // Both the undo and the redo lists are emptied after a node delete, so
                        // this deletion cannot be undone and earlier history is dropped.
                        _model.LastElement.Clear();
                        _model.ForwardElement.Clear();

                        _model.Del = false;


                    }

                    else
                    {
                        // Records the clicked node as an endpoint. The branches below choose what
                        // to do from which of EdgeNode1 and EdgeNode2 are set and from the run
                        // flags.
                        _model.AssignEndNodes(position.X, position.Y);
                        // All-distances mode needs only one node, so it fires on the first
                        // selected endpoint.
                        if (_model.EdgeNode1 != null && _model.FindAllMinDistance)  // az összes lehetséges távolságra kattintáskor
                        {

                            statusLabel.Content = "Számolás...";

                            _model.FindAllMinDistancePath(_model.EdgeNode1);

                            // The run result is painted only when the model has set CanPaint.
                            // PaintAllMinDistancePath sets CanPaint back to false when the run
                            // found a negative cycle or an unreachable node.
                            if (_model.CanPaint)
                            {
                                PaintAllMinDistancePath(_model.EdgeNode1);
                            }


                        }

                        else if (_model.EdgeNode1 != null && _model.EdgeNode2 != null)  // ha két csúcs van amik közül le lehet választani
                        {

                            // With two endpoints picked, the FindMinDistance flag chooses between
                            // a shortest-path run and drawing an edge between the two nodes.
                            if (_model.FindMinDistance)  // ha legkisebb távolság megtalálása exiztál
                            {

                                statusLabel.Content = "Számolás...";
                                _model.FindMinDistancePath(_model.EdgeNode1, _model.EdgeNode2);

                                if (_model.CanPaint)
                                {
                                    PaintMinDistancePath(_model.EdgeNode1, _model.EdgeNode2);
                                }

                            }

                            else  // ha nem létezik(él rajzolá kiválasztunk két csúcsot megadjuk a súlyt amelyik él ezen a 2 csúcson akar létrejönni meglévő törlődik)
                            {

                                // A true result from StackEdges means the two selected nodes
                                // already share an edge, as the prompt below tells the user.
                                // Answering No leaves the graph untouched.
                                if (_model.StackEdges())  // van 1 olyan él amelyre új súlyt akarunk
                                {

                                    MessageBoxResult result = MessageBox.Show("A kijelölt csúcsok között már szerepel egy él. \r\n Szeretné felülírni a korábbi él súlyát?", "Figyelem!", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

                                    //YES NO

                                    if (result == MessageBoxResult.Yes)
                                    {

                                        // The dialog receives the direction and algorithm indices.
                                        // DialogResult true means the user confirmed a Distance.
                                        DistanceDialog newDistance = new DistanceDialog(_model.Table.Directind, _model.Table.Algoind);
                                        newDistance.Owner = this;
                                        newDistance.ShowDialog(); // meghívjuk	

                                        if (newDistance.DialogResult == true) // ha nem cancelel
                                        {

                                            // A weight is replaced by removing and reinserting the
                                            // edge. The old edge leaves Edges and both adjacency
                                            // lists, its list entry goes, and the canvas is
                                            // redrawn without it. A new edge with the same
                                            // endpoints is then inserted at the old index, so its
                                            // number stays the same.
                                            _model.SetEdgeDistance(newDistance.Distance);

                                            Edge currentEdge = _model.GetEdgeAt(_model.EdgeNode1, _model.EdgeNode2);  // kérjük kér az edge

                                            // The index is taken before Remove, because the edge
                                            // can no longer be found in Edges after removal.
                                            int edgeindex = _model.Table.Edges.FindIndex(a => a == currentEdge); // elmentjük az élt egy helyre

                                            Node edgeFirstNode = currentEdge.FirstNode; // csúcs 1
                                            Node edgeSecondNode = currentEdge.SecondNode; // csúcs 2

                                            _model.Table.Edges.Remove(currentEdge);   // kiszedjük a  csúcsok listájából, majd a csúcsból magából az élt
                                            edgeFirstNode.Edges.Remove(currentEdge);
                                            edgeSecondNode.Edges.Remove(currentEdge);

                                            // The entry is looked up by its number prefix, not by
                                            // position, because entries appended after edits can
                                            // sit out of order in ListBoxElements.
                                            var elementremoveindex = _model.Table.ListBoxElements.FindIndex(a => a.StartsWith((edgeindex + 1).ToString() + ". él súlya ")); // törlünk a listából

                                            _model.Table.ListBoxElements.RemoveAt(elementremoveindex); // eltávolítjuk  a  legutóbbi éllpályáról
                                            distanceList.Items.Clear();  // a listboxból is kitöröljük

                                            // Drops the newest undo entry when there is one. The
                                            // guard keeps RemoveAt from running on an empty list.
                                            if (_model.LastElement.Count > 0)
                                            {
                                                _model.LastElement.RemoveAt(_model.LastElement.Count - 1);
                                            }

                                            drawingCanvas.Children.Clear(); // letakarítjuk a vásznat

                                            _model.Restart();

                                            PaintAllNodes(); // mindent újra rajzolunk
                                            PaintAllEdges();

                                            // The endpoints come from the removed edge, so a
                                            // directed edge keeps its original orientation.
                                            Edge edge = _model.CreateEdge(edgeFirstNode, edgeSecondNode, newDistance.Distance);
                                            // Inserting at the old position keeps the edge's
                                            // number unchanged, both for the list text and for the
                                            // order of Edges.
                                            _model.Table.Edges.Insert(edgeindex, edge);  // visszailleszti, megyen az elindra a régi éllel
                                            // The new entry is appended at the end of
                                            // ListBoxElements while the edge sits at edgeindex.
                                            // List order and edge order can therefore differ until
                                            // a deletion rewrites the entries.
                                            _model.Table.ListBoxElements.Add((edgeindex + 1).ToString() + ". él súlya (" + edgeFirstNode.Label + "=>" + edgeSecondNode.Label + "): " + newDistance.Distance.ToString());
                                            // distanceList was cleared above and is refilled from
                                            // the whole list, so it also shows the appended entry.
                                            foreach (string s in _model.Table.ListBoxElements)
                                            {

                                                distanceList.Items.Add(s);
                                            }



                                            // Undirected edges are stored in both endpoints'
                                            // adjacency lists, directed ones only in the first
                                            // node's. This matches how
                                            // directedComboBox_SelectionChanged adds or removes
                                            // the SecondNode side when the direction is switched.
                                            if (directedComboBox.SelectedIndex == 0)  // iránynal rajzolunk
                                            {
                                                edgeFirstNode.Edges.Add(edge);
                                                edgeSecondNode.Edges.Add(edge);
                                                // Only the new edge is painted here, because
                                                // PaintAllEdges ran before the edge was inserted.
                                                PaintUndirectedEdge(edge);

                                            }
                                            else
                                            {
                                                edgeFirstNode.Edges.Add(edge);
                                                PaintDirectedEdge(edge);
                                            }

                                        }



                                    }


                                }

                                else  // ha nem létezik éllel
                                {

                                    // There is no edge between the two nodes yet, so the user is
                                    // asked for a weight and a fresh edge is added.
                                    DistanceDialog newDistance = new DistanceDialog(_model.Table.Directind, _model.Table.Algoind);
                                    newDistance.Owner = this;
                                    newDistance.ShowDialog(); // meghívjuk	
                                    if (newDistance.DialogResult == true)
                                    {
                                        _model.SetEdgeDistance(newDistance.Distance);
                                        Edge newEdge = _model.CreateEdge(_model.EdgeNode1, _model.EdgeNode2, newDistance.Distance);
                                        // AddEdge appends, so the new edge's number is Edges.Count
                                        // after this call.
                                        _model.Table.AddEdge(newEdge);

                                        // Example: with two edges already present, connecting
                                        // nodes 1 and 4 with weight 5 appends "3. él súlya (1=>4):
                                        // 5".
                                        _model.Table.ListBoxElements.Add(_model.Table.Edges.Count.ToString() + ". él súlya (" + _model.EdgeNode1.Label + "=>" + _model.EdgeNode2.Label + "): " + newDistance.Distance.ToString());
                                        // Only the last entry is added to distanceList, which
                                        // already holds the earlier ones.
                                        distanceList.Items.Add(_model.Table.ListBoxElements[_model.Table.ListBoxElements.Count - 1]);

                                        _model.Restart(); // el hozzáadás után a csúcs animációt le kell állítatni
                                        PaintAllNodes();
                                        PaintAllEdges();

                                        // Same adjacency rule as in the overwrite path: both
                                        // endpoints for undirected, FirstNode only for directed.
                                        if (directedComboBox.SelectedIndex == 0)
                                        {
                                            _model.EdgeNode1.Edges.Add(newEdge);
                                            _model.EdgeNode2.Edges.Add(newEdge);
                                            PaintUndirectedEdge(newEdge);
                                        }
                                        else
                                        {
                                            _model.EdgeNode1.Edges.Add(newEdge);
                                            PaintDirectedEdge(newEdge);
                                        }



                                    }
                                }
                                // Runs whether or not the dialog was confirmed, so the next two
                                // node clicks pick a new pair.
                                _model.ClearEdgeNodes(); // kitöroljük  a korábbi éleket

                            }
                        }



                    }


                }
                else if (_model.HasClickedOnEdge(position.X, position.Y)) // élre kattintás
                {
                    // An edge clicked in delete mode: only this edge is removed.
                    if (_model.Del)
                    {

                        // The index is read before the edge is removed, and the list entry at that
                        // same index is removed with it. The loop below then rewrites every
                        // remaining entry from Edges, so the list order need not match.
                        Edge currentEdge = _model.GetEdgeAt(position.X, position.Y); // ha jóttünk el lekérjük az él
                        var elementremoveindex = _model.Table.Edges.FindIndex(a => a == currentEdge);

                        // The edge is removed from the table and from both endpoints' lists. A
                        // directed edge is not in its SecondNode's list, so that Remove just
                        // returns false.
                        _model.Table.Edges.Remove(currentEdge); // kiszedjük a  csúcsok listájából, majd a csúcsból magából az élt
                        currentEdge.FirstNode.Edges.Remove(currentEdge);
                        currentEdge.SecondNode.Edges.Remove(currentEdge);


                        // Positional removal, using the index read before the edge left Edges.
                        _model.Table.ListBoxElements.RemoveAt(elementremoveindex);
                        drawingCanvas.Children.Clear();
                        distanceList.Items.Clear();

                        // Renumbers the remaining entries to position + 1 and refreshes their
                        // endpoints and weights, as an edited edge's entry may no longer sit at
                        // its edge's position.
                        for (int i = 0; i < _model.Table.Edges.Count; i++)
                        {

                            string[] s = _model.Table.ListBoxElements[i].Split('.');
                            s[0] = (i + 1).ToString();
                            string[] s1 = s[1].Split(':');
                            string[] s1x = s1[0].Split('(');
                            s1x[1] = _model.Table.Edges[i].FirstNode.Label + "=>" + _model.Table.Edges[i].SecondNode.Label + ")";
                            s1[0] = String.Join("(", s1x);
                            s1[1] = _model.Table.Edges[i].Weight.ToString();
                            s[1] = String.Join(": ", s1);
                            _model.Table.ListBoxElements[i] = String.Join(".", s);
                            distanceList.Items.Add(_model.Table.ListBoxElements[i]);

                        }

                        _model.Restart();
                        PaintAllNodes(); // mindent újra rajzolunk
                        PaintAllEdges();
                        // As with node deletion, both the undo and redo histories are discarded
                        // and delete mode ends.
                        _model.LastElement.Clear();
                        _model.ForwardElement.Clear();
                        _model.Del = false;


                    }


                    else
                    {
                        // A plain click on an edge opens the weight dialog first, and only a
                        // confirmed value changes the graph.
                        DistanceDialog newDistance = new DistanceDialog(_model.Table.Directind, _model.Table.Algoind);
                        newDistance.Owner = this;
                        newDistance.ShowDialog(); // meghívjuk	

                        if (newDistance.DialogResult == true) // ha nem cancelel
                        {
                            _model.SetEdgeDistance(newDistance.Distance);

                            // The edge is looked up after the dialog closes, using the click
                            // position captured before the dialog opened.
                            Edge currentEdge = _model.GetEdgeAt(position.X, position.Y);  // kérjük ke ra z edget
                            var elementremoveindex = _model.Table.Edges.FindIndex(a => a == currentEdge); // elmentjük al tárltozóban

                            Node edgeFirstNode = currentEdge.FirstNode; // csúcs 1
                            Node edgeSecondNode = currentEdge.SecondNode; // csúcs 2

                            _model.Table.Edges.Remove(currentEdge);   // kiszedjük a  csúcsok listájából, majd a csúcsból magából az élt
                            edgeFirstNode.Edges.Remove(currentEdge);
                            edgeSecondNode.Edges.Remove(currentEdge);
                            // Matched by number prefix for the same reason as in the node branch:
                            // appended entries can be out of order.
                            var indexremoverlistboxelement = _model.Table.ListBoxElements.FindIndex(a => a.StartsWith((elementremoveindex + 1).ToString() + ". él súlya "));
                            _model.Table.ListBoxElements.RemoveAt(indexremoverlistboxelement);
                            distanceList.Items.Clear();

                            if (_model.LastElement.Count > 0)
                            {
                                _model.LastElement.RemoveAt(_model.LastElement.Count - 1);
                            }
                            drawingCanvas.Children.Clear(); // letakarítjuk a vásznat

                            _model.Restart();

                            PaintAllNodes(); // mindent újra rajzolunk
                            PaintAllEdges();

                            // Rebuilt with the original endpoints and the new weight, then
                            // inserted back at the same index.
                            Edge edge = _model.CreateEdge(edgeFirstNode, edgeSecondNode, newDistance.Distance);
                            _model.Table.Edges.Insert(elementremoveindex, edge);  // visszailleszti, megyen az elindra a régi idked
                            _model.Table.ListBoxElements.Add((elementremoveindex + 1).ToString() + ". él súlya (" + edgeFirstNode.Label + "=>" + edgeSecondNode.Label + "): " + newDistance.Distance.ToString());
                            foreach (string s in _model.Table.ListBoxElements)
                            {

                                distanceList.Items.Add(s);
                            }


                            // Adjacency and painting follow the combo box's direction, where index
                            // 0 means undirected.
                            if (directedComboBox.SelectedIndex == 0)
                            {
                                edgeFirstNode.Edges.Add(edge);
                                edgeSecondNode.Edges.Add(edge);
                                PaintUndirectedEdge(edge);
                            }
                            else
                            {
                                edgeFirstNode.Edges.Add(edge);
                                PaintDirectedEdge(edge);
                            }


                        }

                    }


                }
                else
                {


                    // A new node is made only while Count is 30 or less and OverlapsNodeorEdges
                    // returns false for the click point. Otherwise the user gets a warning or the
                    // click is ignored.
                    if (_model.Table.Count <= 30)
                    {
                        if (!_model.OverlapsNodeorEdges(position))
                        {
                            // CreateNode receives the click point, AddNode puts the node into
                            // Table.Nodes, and Count is raised by one.
                            Node newNode = _model.CreateNode(position); // ha  üres tehát nem volt rajt el kezdeményze a csúcs létrehozást
                            _model.Table.AddNode(newNode);
                            PaintNode(newNode);
                            _model.Table.Count++;
                            // A click on empty space cancels any half-made endpoint selection.
                            _model.ClearEdgeNodes();
                            _model.Restart(); // el hozzáadás után a csúcs animációt le kell állítatni
                            PaintAllNodes();
                            PaintAllEdges();
                        }
                    }

                    else
                    {
                        MessageBox.Show("Nem lehet 30 csúcsnál több.", "Figyelmeztetés!", MessageBoxButton.OK, MessageBoxImage.Warning);

                    }


                }


                // Any left-click edit discards the redo list, so redo is only possible straight
                // after an undo.
                _model.ForwardElement.Clear(); // törlünk mindent amit ki lehetett visszavonni
            }
        }

        /// <summary>
        /// The right button starts a drag. The canvas captures the mouse, and the node or edge
        /// under the cursor is remembered. A node hit is checked first, so at most one of
        /// CurrentNode and CurrentEdge is set.
        /// </summary>
        private void drawingCanvas_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Set edit mode

            _model.Source = (UIElement)sender;
            _model.Drag = true;

            // Capture mouse
            Point position = e.GetPosition(drawingCanvas);

            // Capture makes drawingCanvas receive the matching MouseRightButtonUp even when the
            // button is released outside its bounds. The capture is released in
            // drawingCanvas_MouseRightButtonUp.
            Mouse.Capture(_model.Source);

            // Check if position is on Node
            if (_model.HasClickedOnNode(position.X, position.Y))
            {
                this.Cursor = Cursors.Hand;
                _model.CurrentNode = _model.GetNodeAt(position.X, position.Y);
            }
            // Check if position is on Edge
            else if (_model.HasClickedOnEdge(position.X, position.Y))
            {
                this.Cursor = Cursors.Hand;
                _model.CurrentEdge = _model.GetEdgeAt(position.X, position.Y);
            }

        }

        /// <summary>
        /// Finishes a right-button drag by moving the grabbed node, or bending the grabbed edge, to
        /// the release point, then redraws and ends the capture. With nothing grabbed it only
        /// redraws.
        /// </summary>
        private void drawingCanvas_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {


            // End editing if edit mode is on
			if (_model.Drag)
            {
                double x = e.GetPosition(drawingCanvas).X;
                double y = e.GetPosition(drawingCanvas).Y;

                if (_model.CurrentNode != null && _model.CurrentEdge == null)
                {
                    // Location is the circle's top-left corner and Center is its middle, so both
                    // are set. Example: with Diameter 30 and a release at (100, 80), Location
                    // becomes (85, 65) and Center (100, 80).
                    double modifiedX = x - _model.Diameter / 2;
                    double modifiedY = y - _model.Diameter / 2;

                    // If current editing Node is set, update Node location
                    _model.CurrentNode.Location = new Point(modifiedX, modifiedY);
                    _model.CurrentNode.Center = new Point(x, y);
                }
                // The bend point is stored on the edge. Painting draws the edge through CurvePoint
                // once either coordinate is zero or more.
                if (_model.CurrentNode == null && _model.CurrentEdge != null)
                {
                    // If current editing Edge is set, update Edge curve point
                    _model.CurrentEdge.CurvePoint = new Point(x, y);
                }
            }

            // Reset outside the Drag check, so a stray button-up also clears the state.
            _model.Drag = false;

            // Refresh Canvas
            drawingCanvas.Children.Clear();
            PaintAllNodes();
            PaintAllEdges();

            // Stop edit mode
            this.Cursor = Cursors.Arrow;
            // Releases the capture taken on button down and forgets the drag targets, so the next
            // right click starts fresh.
            Mouse.Capture(null);
            _model.Source = null;
            _model.CurrentEdge = null;
            _model.CurrentNode = null;

        }

        /// <summary>
        /// Empties the model and every view: the distance table, the edge list and the canvas. The
        /// run buttons are re-enabled for a new graph.
        /// </summary>
        private void clearBtn_Click(object sender, RoutedEventArgs e)   // rajztábla törlés
        {

            _model.Clear();
            dataDistanceGrid.Children.Clear();
            dataDistanceGrid.RowDefinitions.Clear();
            dataDistanceGrid.ColumnDefinitions.Clear();
            distanceList.Items.Clear();
            distanceList.Items.Refresh();
            drawingCanvas.Children.Clear();
            _model.ClearEdgeNodes();
            findMinDistanceBtn.IsEnabled = true;
            findAllMinDistanceBtn.IsEnabled = true;
            statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";


        }
        /// <summary>
        /// Arms the single-pair run: the next two node clicks in drawingCanvas_MouseLeftButtonUp
        /// call FindMinDistancePath. Del and the endpoint pair are cleared first, so earlier clicks
        /// or delete mode do not leak into the run.
        /// </summary>
        private void findMinDistanceBtn_Click(object sender, RoutedEventArgs e)   // Algoritmus egy út
        {

            _model.Del = false;
			_model.ClearEdgeNodes();
            _model.FindMinDistance = true;
            statusLabel.Content = "Válassz két csúcsot, amik között szeretnéd futtatni az algoritmust!";

        }

        /// <summary>
        /// Arms the single-source run: the next node click calls FindAllMinDistancePath from that
        /// node.
        /// </summary>
        private void findAllMinDistanceBtn_Click(object sender, RoutedEventArgs e)   // Algoritmus mindegyik út
        {

            _model.Del = false;
			_model.ClearEdgeNodes();
            _model.FindAllMinDistance = true;
            statusLabel.Content = "Válassz egy csúcsot, amelyiktől szeretnéd megtalálni az összes legrövidebb utat!";

        }

        /// <summary>
        /// Undo: the model steps its Table back, then the list box and canvas are rebuilt entirely
        /// from Table. Del is cleared first so the next click does not delete anything.
        /// </summary>
        private void returnButton_Click(object sender, RoutedEventArgs e)   // Vissza
        {

            _model.Del = false;  // visszacsináláskor ne törlődjön az él 

            _model.returnButtonClicked(); // vissza-t rajzol / lesz deafult

            distanceList.Items.Clear();

            foreach (string s in _model.Table.ListBoxElements)
            {

                distanceList.Items.Add(s);

            }

            drawingCanvas.Children.Clear();  // vászLetakarítjuk
            PaintAllNodes();
            PaintAllEdges();

            _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
            statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

        }

        /// <summary>
        /// Redo, the mirror of returnButton_Click. The timer enables this button only while
        /// ForwardElement has entries.
        /// </summary>
        private void forwardButton_Click(object sender, RoutedEventArgs e)
        {

            _model.Del = false;

            _model.forwardButtonClicked(); // előre lép

            distanceList.Items.Clear();

            foreach (string s in _model.Table.ListBoxElements)
            {

                distanceList.Items.Add(s);

            }

            drawingCanvas.Children.Clear();  // vászLetakarítjuk
            PaintAllNodes();
            PaintAllEdges();

            _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket

            statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";
        }

        /// <summary>
        /// Double-clicking an entry edits that edge's weight. ContainerFromElement climbs from the
        /// clicked element to its ListBoxItem and returns null for clicks outside any item. In that
        /// case only the final repaint of the last edge and the status reset run.
        /// </summary>
        private void distanceList_MouseDoubleClick(object sender, MouseButtonEventArgs e)   // Listbox távolság szerkesztés elemre kattintva
        {

            _model.Del = false;

            _model.ClearEdgeNodes();

            object item = ((System.Windows.Controls.ListBox)sender).ContainerFromElement((DependencyObject)e.OriginalSource);   // csak index megállapítása
            ListBoxItem myListBoxItem = item as ListBoxItem;

            if (myListBoxItem != null)
            {

                // The number before the first '.' is the edge's 1-based position. Example: "3. él
                // súlya (1=>2): 4" selects Edges[2].
                string[] s = myListBoxItem.Content.ToString().Split('.');

                DistanceDialog newDistance = new DistanceDialog(_model.Table.Directind, _model.Table.Algoind);

                newDistance.Owner = this;
                newDistance.ShowDialog(); // meghívjuk	
                if (newDistance.DialogResult == true) // ha nem cancelel
                {

                    _model.SetEdgeDistance(newDistance.Distance);

                    // The add, edit and delete paths all give an entry the number position + 1, so
                    // the parsed number is used directly as an index.
                    Edge currentEdge = _model.Table.Edges[int.Parse(s[0]) - 1];  // kérjük ke ra z edget
                    var edgeindex = _model.Table.Edges.FindIndex(a => a == currentEdge); // elmentjük al tárltozóban

                    Node edgeFirstNode = currentEdge.FirstNode; // csúcs 1
                    Node edgeSecondNode = currentEdge.SecondNode; // csúcs 2

                    _model.Table.Edges.Remove(currentEdge);   // kiszedjük a  csúcsok listájából, majd a csúcsból magából az élt
                    edgeFirstNode.Edges.Remove(currentEdge);
                    edgeSecondNode.Edges.Remove(currentEdge);
                    var elementremoveindex = _model.Table.ListBoxElements.FindIndex(a=> a.StartsWith((edgeindex+1).ToString()+". él súlya "));
                    _model.Table.ListBoxElements.RemoveAt(elementremoveindex); // eltávolítjuk  a  legutóbbi éllpályáról
                    distanceList.Items.Clear();  // a listboxból is kitöröljük

                    // distanceList is refilled here, before the new entry exists. That entry is
                    // added on its own after the insertion below.
                    foreach (string str in _model.Table.ListBoxElements)  // ide is kell
                    {

                        distanceList.Items.Add(str);

                    }

                    if (_model.LastElement.Count > 0)
                    {
                        _model.LastElement.RemoveAt(_model.LastElement.Count - 1);
                    }
                    drawingCanvas.Children.Clear(); // letakarítjuk a vásznat
                    PaintAllNodes();
                    PaintAllEdges();

                    Edge edge = _model.CreateEdge(edgeFirstNode, edgeSecondNode, newDistance.Distance);
                    _model.Table.Edges.Insert(edgeindex, edge);  // visszailleszti, megyen az elindra a régi idked
                    // Appended at the end with the old number, while the rebuilt edge keeps its
                    // place in Edges.
                    _model.Table.ListBoxElements.Add((edgeindex + 1).ToString() + ". él súlya (" + edgeFirstNode.Label + "=>" + edgeSecondNode.Label + "): " + newDistance.Distance.ToString());
                    distanceList.Items.Add(_model.Table.ListBoxElements[_model.Table.ListBoxElements.Count - 1]);

                    // Direction is read here from Table.Directind, whereas the other edit paths
                    // read directedComboBox.SelectedIndex.
                    if (_model.Table.Directind == (int)DirectStatus.Undirected)
                    {
                        edgeFirstNode.Edges.Add(edge);
                        edgeSecondNode.Edges.Add(edge);
                        PaintUndirectedEdge(edge);
                    }
                    else
                    {
                        edgeFirstNode.Edges.Add(edge);
                        PaintDirectedEdge(edge);
                    }





                }

                // This cleanup runs whether the dialog was confirmed or cancelled. It leaves
                // delete mode, clears any distance table and re-enables the run buttons.
                _model.Del = false;   // del false lesz
                _model.Restart();

                dataDistanceGrid.Children.Clear();
                dataDistanceGrid.RowDefinitions.Clear();
                dataDistanceGrid.ColumnDefinitions.Clear();

                PaintAllNodes();
                PaintAllEdges();

                _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
                findMinDistanceBtn.IsEnabled = true;
                findAllMinDistanceBtn.IsEnabled = true;

            }

            // ha a végre rajzolunk akkor kell rajzolás 
            if (_model.Table.Edges.Count > 0)
            {
                // After the item handling, the last edge in Edges is drawn once more in the
                // current direction style. With no edges, nothing is drawn.
                if (_model.Table.Directind == (int)DirectStatus.Undirected)
                {
                    PaintUndirectedEdge(_model.Table.Edges[_model.Table.Edges.Count - 1]);
                }
                else
                {
                    PaintDirectedEdge(_model.Table.Edges[_model.Table.Edges.Count - 1]);
                }
            }


            statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";






        }

        /// <summary>
        /// Returns the view to editing after a run: Restart is called, the distance table is
        /// removed, everything is repainted and the run buttons come back.
        /// </summary>
        private void restartBtn_Click(object sender, RoutedEventArgs e)
        {

            _model.Del = false;
            _model.Restart();  // csúcs animálást futtat
            dataDistanceGrid.Children.Clear();
            dataDistanceGrid.RowDefinitions.Clear();
            dataDistanceGrid.ColumnDefinitions.Clear();

            PaintAllNodes();
            PaintAllEdges();


            _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
            findMinDistanceBtn.IsEnabled = true;
            findAllMinDistanceBtn.IsEnabled = true;

            statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

        }

        /// <summary>
        /// The clock is stopped while the dialog is open and only restarted if it was running
        /// before. A TordeDorDataException from saving is reported to the user and does not
        /// leave this handler.
        /// </summary>
        private async void saveButton_Click(object sender, RoutedEventArgs e)  // save
        {

            // Only .txt is offered. RestoreDirectory puts the process's current directory back
            // after the dialog closes.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Text file (*.txt)|*.txt";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;

            // időzítő leállítása

            bool restartTimer = dispatcherTimer.IsEnabled;
            // Stopped while the modal dialog is up; restartTimer remembers whether to start it
            // again.
            dispatcherTimer.Stop();

            if (saveFileDialog.ShowDialog() == true)
            {

                try
                {

                    // mentés: a fájlnév az SaveFileDialog.FileName tulajdonságban van
                    await _model.SaveGraphAsync(saveFileDialog.FileName);

                }
                catch (TordeDorDataException)
                {

                    // Only TordeDorDataException is caught here; the message blames a bad path or
                    // a folder that cannot be written.
                    MessageBox.Show("Mentés sikertelen!" + Environment.NewLine + "Hibás az elérési út, vagy a könyvtár nem írható.",
                                    "Hiba!", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }

            // Restarted whether or not the save succeeded, as long as the timer was running
            // before.
            if (restartTimer) dispatcherTimer.Start(); // újraindítja egy korábbi állapotból

            _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
            dataDistanceGrid.Children.Clear();
            dataDistanceGrid.RowDefinitions.Clear();
            dataDistanceGrid.ColumnDefinitions.Clear();

            statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

        }
        /// <summary>
        /// Replaces the current graph with one read from a .txt file. The model and views are
        /// emptied before loading, so a failed load leaves an empty graph. After loading, the combo
        /// boxes are set from the loaded Algoind and Directind, which raises their SelectionChanged
        /// handlers when the index changes.
        /// </summary>
        private async void loadButton_Click(object sender, RoutedEventArgs e) // load
        {

            _model.Del = false;

            bool restartTimer = dispatcherTimer.IsEnabled;
            dispatcherTimer.Stop();

            OpenFileDialog loadFileDialog = new OpenFileDialog();
			
            loadFileDialog.Filter = "txt files (*.txt)|*.txt";
            loadFileDialog.FilterIndex = 1;
            loadFileDialog.RestoreDirectory = true;


            if (loadFileDialog.ShowDialog() == true)
            {
                try
                {
                    // Clearing happens inside the try, after the user picked a file, so cancelling
                    // the dialog keeps the current graph.
                    _model.Clear();
                    distanceList.Items.Clear();
                    drawingCanvas.Children.Clear();
                    await _model.LoadGraphAsync(loadFileDialog.FileName);

                    // Set after the load so the handlers see the loaded Table. In
                    // directedComboBox_SelectionChanged the index then equals Directind, so it is
                    // only stored.
                    wMinDistanceComboBox.SelectedIndex = _model.Table.Algoind;
                    directedComboBox.SelectedIndex = _model.Table.Directind;

                    await _model.LoadGraphAsync(loadFileDialog.FileName);
                    // distanceList is refilled from the loaded entries, not rebuilt from Edges.
                    foreach (string s in _model.Table.ListBoxElements)
                    {

                        distanceList.Items.Add(s);

                    }
                    findMinDistanceBtn.IsEnabled = true;
                    findAllMinDistanceBtn.IsEnabled = true;
                }
                catch (TordeDorDataException)
                {

                    MessageBox.Show("Betöltése sikertelen!" + Environment.NewLine + "Hibás az elérési út, vagy a fájlformátum.",
                                    "Hiba!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            if (restartTimer)
            {
                dispatcherTimer.Start();
            }
            // Repaints from Table whatever the dialog's outcome.
            PaintAllNodes();
            PaintAllEdges();
            _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket

            dataDistanceGrid.Children.Clear();
            dataDistanceGrid.RowDefinitions.Clear();
            dataDistanceGrid.ColumnDefinitions.Clear(); 

            statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

        }

        /// <summary>
        /// Asks before closing. On No, the timer resumes only if it had been running.
        /// </summary>
        private void exitButton_Click(object sender, RoutedEventArgs e)   // close
        {

            _model.Del = false;

            // időzítő leállítása
            bool restartTimer = dispatcherTimer.IsEnabled;
            dispatcherTimer.Stop();

            if (MessageBox.Show("Biztosan ki szeretne lépni?", "Útkeresés",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Close();
            }
            else
            {

                if (restartTimer) dispatcherTimer.Start(); // újraindítja egy korábbi állapotból

                

                statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

            }
        }

        /// <summary>
        /// Arms one-shot delete mode: the next left click on a node or edge removes it, and
        /// drawingCanvas_MouseLeftButtonUp then clears Del again. The endpoint selection is cleared
        /// so a half-chosen pair is not used afterwards.
        /// </summary>
        private void del_Click(object sender, RoutedEventArgs e)   // törlés
        {

            _model.ClearEdgeNodes();  // tisztítjuk a éleket a rjazVAsznon 
            _model.Del = true;

            statusLabel.Content = "Válaszd ki melyik csúcsot szeretnéd törölni!";

            _model.Restart();  // törlődik kicsit
            PaintAllNodes();
            PaintAllEdges();

            findMinDistanceBtn.IsEnabled = true;
            findAllMinDistanceBtn.IsEnabled = true;



        }

        /// <summary>
        /// Adds a node at coordinates typed into the two text boxes. The values must parse, must
        /// not be negative, and must lie within the canvas's current ActualWidth and ActualHeight,
        /// the edges included. Unlike a canvas click, this path calls neither OverlapsNodeorEdges
        /// nor the 30-node check.
        /// </summary>
        private void createNodeBtn_Click(object sender, RoutedEventArgs e)
        {

            _model.Del = false;
            // InvariantCulture makes '.' the decimal separator, matching the characters the input
            // filter lets through. Empty text or text such as "-" or "1.2.3" is refused.
            double x, y;

            if (!Double.TryParse(createNodeXTB.Text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out x) ||
                !Double.TryParse(createNodeYTB.Text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out y))
            {
                MessageBox.Show("Hibás koordináta.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (0 > x || 0 > y)
            {
                MessageBox.Show("Egyik kordinátás sem lehet kisebb mint nulla.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (x > drawingCanvas.ActualWidth || y > drawingCanvas.ActualHeight)
            {

                MessageBox.Show("Egyik kordinátás sem lehet nagyobb mint a rajzolófelület.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

            }
            else
            {

                // Example: the texts "120.5" and "40" create a node at (120.5, 40) when the canvas
                // is at least that large.
                Point position = new Point(x, y);

                Node newNode = _model.CreateNode(position);
                _model.Table.AddNode(newNode);
                PaintNode(newNode);
                _model.Table.Count++;
                _model.ClearEdgeNodes();
                _model.Restart();
                PaintAllNodes();
                PaintAllEdges();

            }

            // The run buttons are re-enabled even when the input was refused.
            findMinDistanceBtn.IsEnabled = true;
            findAllMinDistanceBtn.IsEnabled = true;

        }

        /// <summary>
        /// Adds an edge between two node labels typed by the user, or, after confirmation, replaces
        /// the weight of an edge that already joins them. Labels are compared as text against the
        /// parsed integers, so "05" finds node "5". The pair is also stored as EdgeNode1 and
        /// EdgeNode2 before StackEdges is called.
        /// </summary>
        private void createEdgeBtn_Click(object sender, RoutedEventArgs e)
        {

            _model.Del = false;
            // Empty or decimal text is refused, even though the input filter lets '.' through.
            int firstnodelabel, secondnodelabel, weightofedge;
            Node firstnode = null, secondnode = null;

            if (!int.TryParse(createEdgeFirstNodeTB.Text, out firstnodelabel) || !int.TryParse(createEdgeSecondNodeTB.Text, out secondnodelabel) ||
                !int.TryParse(createEdgeWeightTB.Text, out weightofedge))
            {
                MessageBox.Show("A csúcsok sorszáma és az él súlya egész szám kell legyen.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Equal labels would make a loop edge, which is refused.
            if (firstnodelabel == secondnodelabel)
            {
                MessageBox.Show("A Gráf nem tartalmazhat hurokélt.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {



                // One pass over Nodes finds both endpoints. Because the two labels differ, the
                // else-if cannot skip a match.
                for (int i = 0; i < _model.Table.Nodes.Count; i++)
                {
                    if (_model.Table.Nodes[i].Label == firstnodelabel.ToString())
                    {
                        firstnode = _model.Table.Nodes[i];
                        _model.EdgeNode1 = _model.Table.Nodes[i];
                    }
                    else if (_model.Table.Nodes[i].Label == secondnodelabel.ToString())
                    {
                        secondnode = _model.Table.Nodes[i];
                        _model.EdgeNode2 = _model.Table.Nodes[i];
                    }
                }
            }

            // Negative weights are allowed only on a directed graph with a Bellman-Ford variant.
            // Algoind 0 means Dijkstra.
            if ((_model.Table.Directind == (int)DirectStatus.Undirected || _model.Table.Algoind == 0) && weightofedge < 0)
            {

                // Example: a weight of -3 on an undirected graph, or with Dijkstra selected, is
                // refused here.
                MessageBox.Show("Ha Irányítatlan gráfot vagy Dijkstra algoritmust akarsz, akkor nem adhatsz negatív súlyt egyik élnek sem.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (firstnode == null || secondnode == null)
            {
                // Reached when either label matched no node.
                MessageBox.Show("A Gráf nem tartalmazza az egyik általad megadott csúcsot.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                // Same overwrite flow as a canvas click: remove the old edge, its list entry and
                // one undo entry, redraw, then insert the rebuilt edge at the old index.
                if (_model.StackEdges())  // van 1 olyan él amelyre új súlyt akarunk
                {

                    MessageBoxResult result = MessageBox.Show("A kijelölt csúcsok között már szerepel egy él. \r\n Szeretné felülírni a korábbi él súlyát?", "Figyelem!", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);

                    //YES NO

                    if (result == MessageBoxResult.Yes)
                    {


                        // Uses the node-pair overload of GetEdgeAt, not the position overload used
                        // for canvas clicks.
                        Edge currentEdge = _model.GetEdgeAt(firstnode, secondnode);  // kérjük kér az edge

                        int edgeindex = _model.Table.Edges.FindIndex(a => a == currentEdge); // elmentjük az élt egy helyre

                        Node edgeFirstNode = currentEdge.FirstNode; // csúcs 1
                        Node edgeSecondNode = currentEdge.SecondNode; // csúcs 2

                        _model.Table.Edges.Remove(currentEdge);   // kiszedjük a  csúcsok listájából, majd a csúcsból magából az élt
                        edgeFirstNode.Edges.Remove(currentEdge);
                        edgeSecondNode.Edges.Remove(currentEdge);

                        var elementremoveindex = _model.Table.ListBoxElements.FindIndex(a => a.StartsWith((edgeindex + 1).ToString() + ". él súlya ")); // törlünk a listából

                        _model.Table.ListBoxElements.RemoveAt(elementremoveindex); // eltávolítjuk  a  legutóbbi él LoadÁLLAPOTÓL
                        distanceList.Items.Clear();  // a listboxból is kitöröljük

                        if (_model.LastElement.Count > 0)
                        {
                            _model.LastElement.RemoveAt(_model.LastElement.Count - 1);
                        }

                        drawingCanvas.Children.Clear(); // letakarítjuk

                        _model.Restart();

                        PaintAllNodes(); // mindent újra rajzolunk
                        PaintAllEdges();

                        // The rebuilt edge runs from the typed first label to the typed second
                        // one, so its orientation follows the input rather than the old edge.
                        Edge edge = _model.CreateEdge(firstnode, secondnode, weightofedge);
                        _model.Table.Edges.Insert(edgeindex, edge);  // visszailleszti, megyen az elindra a régi éllel
                        _model.Table.ListBoxElements.Add((edgeindex + 1).ToString() + ". él súlya (" + firstnode.Label + "=>" + secondnode.Label + "): " + weightofedge.ToString());
                        foreach (string s in _model.Table.ListBoxElements)
                        {
                            distanceList.Items.Add(s);
                        }



                        if (directedComboBox.SelectedIndex == 0)  // iránynal rajzolunk
                        {
                            edgeFirstNode.Edges.Add(edge);
                            edgeSecondNode.Edges.Add(edge);
                            PaintUndirectedEdge(edge);

                        }
                        else
                        {
                            edgeFirstNode.Edges.Add(edge);
                            PaintDirectedEdge(edge);
                        }

                    }



                }
                else
                {

                    // New edge between the typed nodes. AddEdge appends it, so its number is the
                    // resulting edge count.
                    Edge newEdge = _model.CreateEdge(firstnode, secondnode, weightofedge);
                    _model.Table.AddEdge(newEdge);

                    _model.Table.ListBoxElements.Add(_model.Table.Edges.Count.ToString() + ". él súlya (" + firstnode.Label + "=>" + secondnode.Label + "): " + weightofedge.ToString());
                    distanceList.Items.Add(_model.Table.ListBoxElements[_model.Table.ListBoxElements.Count - 1]);

                    _model.Restart(); // el hozzáadás után a csúcs animációt le kell állítatni
                    PaintAllNodes();
                    PaintAllEdges();

                    if (directedComboBox.SelectedIndex == 0)
                    {
                        firstnode.Edges.Add(newEdge);
                        secondnode.Edges.Add(newEdge);
                        PaintUndirectedEdge(newEdge);
                    }
                    else
                    {
                        firstnode.Edges.Add(newEdge);
                        PaintDirectedEdge(newEdge);
                    }



                }
            }

            // The run buttons come back after any outcome, including refused input.
            findMinDistanceBtn.IsEnabled = true;
            findAllMinDistanceBtn.IsEnabled = true;
        }


        /// <summary>
        /// Toggles Delautoedge. In directedComboBox_SelectionChanged, true means switching
        /// direction deletes all edges after a prompt, and false means the edges are converted.
        /// </summary>
        private void deledge_Click(object sender, RoutedEventArgs e)  // ha Irányítottságot váltunk minden él törlődjön
        {
            _model.Del = false;

            _model.ClearEdgeNodes();

            if (_model.Delautoedge)
            {

                _model.Delautoedge = false;
                statusLabel.Content = "Mostantól nem törlődnek az éleid irányítottság váltásánál!";

            }
            else
            {

                _model.Delautoedge = true;
                statusLabel.Content = "Mostantól automatikus törlődnek az éleid irányítottság váltásnál!";

            }

            findMinDistanceBtn.IsEnabled = true;
            findAllMinDistanceBtn.IsEnabled = true;

        }


        /// <summary>
        /// Runs on the UI thread each second. It updates the clock, then enables the undo button
        /// while LastElement has entries and the redo button while ForwardElement has entries.
        /// While the timer is stopped for a dialog, these buttons are not updated.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {

            this.timeLabel.Content = DateTime.Now.ToString();

            if (_model.LastElement.Count > 0)
            {

                _return.IsEnabled = true;
            }
            else
            {

                _return.IsEnabled = false;
            }

            if (_model.ForwardElement.Count > 0)
            {

                _forward.IsEnabled = true;
            }
            else
            {

                _forward.IsEnabled = false;
            }

        }

        #endregion



        #region Miscellaneous
        /// <summary>
        /// Shows the result of a single-pair run. A negative cycle is checked first, then
        /// connectivity. On success the graph is repainted, the start node is marked visited, both
        /// run buttons are disabled, and the status shows the distance to end. On either failure
        /// the endpoint pair is cleared, the two algorithm flags return to their neutral values and
        /// CanPaint is cleared before the error box.
        /// </summary>
        private void PaintMinDistancePath(Node start, Node end)
        {

            _model.Del = false;


            if (!_tordeDorMinDistanceAlgo.MisGraphContainsCircle)   // ha nincs negatív kör
            {
                
                if (_tordeDorMinDistanceAlgo.MisGraphConnected)  // ha összefüggőnek találltam
                {
                    PaintAllNodes();
                    PaintAllEdges();
                    // ha megtalálta az utat amiket kértem
                    start.Visited = true;
                    // Both run buttons stay disabled until a handler that re-enables them runs,
                    // such as restartBtn_Click or a canvas click.
                    findMinDistanceBtn.IsEnabled = false;
                    findAllMinDistanceBtn.IsEnabled = false;

                    if (_model.Table.Algoind == 0)
                    {

                        // MDisarray is indexed by label minus one. Example: end node "4" reads
                        // MDisarray[3]. The three Algoind branches differ only in a space before
                        // the hint text.
                        statusLabel.Content = "Úthossz: " + _tordeDorMinDistanceAlgo.MDisarray[int.Parse(end.Label) - 1] + "Új algoritmus futtatáshoz Fájl/Algoritmus Visszavonása.";
                    }
                    else if (_model.Table.Algoind == 1)
                    {

                        statusLabel.Content = "Úthossz: " + _tordeDorMinDistanceAlgo.MDisarray[int.Parse(end.Label) - 1] + " Új algoritmus futtatáshoz Fájl/Algoritmus Visszavonása.";
                    }
                    else if (_model.Table.Algoind == 2)
                    {

                        statusLabel.Content = "Úthossz: " + _tordeDorMinDistanceAlgo.MDisarray[int.Parse(end.Label) - 1] + " Új algoritmus futtatáshoz Fájl/Algoritmus Visszavonása.";
                    }


                    _model.FindMinDistance = false;

                    _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
                }
                else
                {
                    _model.Restart();
                    _model.ClearEdgeNodes();
                    // Resets the algorithm's flags so the next run does not start from a stale
                    // failure.
                    _tordeDorMinDistanceAlgo.MisGraphConnected = true;
                    _tordeDorMinDistanceAlgo.MisGraphContainsCircle = false;
                    _model.FindMinDistance = false;
                    _model.CanPaint = false;
                    statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";
                    MessageBox.Show("A csúcshoz nem vezet él. Nem találtam utat.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

                }

            }
            else
            {
                _model.ClearEdgeNodes();
                _tordeDorMinDistanceAlgo.MisGraphConnected = true;
                _tordeDorMinDistanceAlgo.MisGraphContainsCircle = false;
                _model.FindMinDistance = false;
                _model.CanPaint = false;
                statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";
                MessageBox.Show("A Gráf tartalmaz negatív kört.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the result of a single-source run as a three-row grid: a title row spanning all
        /// columns, then the node numbers 1 to n, then their distances. Failure handling mirrors
        /// PaintMinDistancePath.
        /// </summary>
        private void PaintAllMinDistancePath(Node nsource)
        {

            _model.Del = false;

            if (!_tordeDorMinDistanceAlgo.MisGraphContainsCircle)   // ha nincs negatív kör
            {

                if (_tordeDorMinDistanceAlgo.MisGraphConnected)  // ha összefüggőnek találltam
                {
                   
                    PaintAllNodes();
                    PaintAllEdges();
                    // One column per entry in MDisarray.
                    for (int i = 0; i < _tordeDorMinDistanceAlgo.MDisarray.Length; i++)  // oszlop minden csúcsnak
                    {
                        ColumnDefinition column = new ColumnDefinition();
                        dataDistanceGrid.ColumnDefinitions.Add(column);

                    }


                    // Three rows: 0 for the title, 1 for node numbers and 2 for distances.
                    RowDefinition row1 = new RowDefinition();
                    RowDefinition row2 = new RowDefinition();
                    RowDefinition row3 = new RowDefinition();
                    dataDistanceGrid.RowDefinitions.Add(row1);
                    dataDistanceGrid.RowDefinitions.Add(row2);
                    dataDistanceGrid.RowDefinitions.Add(row3);

                    TextBlock textrow = new TextBlock();
                    textrow.Text = "Csúcsok távolsága: ";
                    Grid.SetRow(textrow, 0);
                    // The span uses the column count, so the columns must be added before this
                    // line.
                    Grid.SetColumnSpan(textrow, dataDistanceGrid.ColumnDefinitions.Count);
                    dataDistanceGrid.Children.Add(textrow);


                    for (int i = 0; i < _tordeDorMinDistanceAlgo.MDisarray.Length; i++)
                    {

                        TextBlock shownumberoftheelement = new TextBlock();
                        TextBlock showvaluetheelement = new TextBlock();
                        shownumberoftheelement.Text = (i + 1).ToString() + "     ";
                        // An entry equal to double.MaxValue is shown as ∞ instead of its digits.
                        // Example: MDisarray {0, 4, MaxValue} shows "1 2 3" above "0 4 ∞".
                        if (_tordeDorMinDistanceAlgo.MDisarray[i] == double.MaxValue)
                        {
                            showvaluetheelement.Text = "∞     ";

                        }
                        else
                        {

                            showvaluetheelement.Text = _tordeDorMinDistanceAlgo.MDisarray[i].ToString() + "     ";
                        }

                        // The node number and its distance share column i, so they line up
                        // vertically.
                        Grid.SetRow(shownumberoftheelement, 1);
                        Grid.SetColumn(shownumberoftheelement, i);
                        Grid.SetRow(showvaluetheelement, 2);
                        Grid.SetColumn(showvaluetheelement, i);

                        dataDistanceGrid.Children.Add(shownumberoftheelement);
                        dataDistanceGrid.Children.Add(showvaluetheelement);


                    }





                    // Same lock as in PaintMinDistancePath, lasting until a handler re-enables the
                    // buttons.
                    findAllMinDistanceBtn.IsEnabled = false;
                    findMinDistanceBtn.IsEnabled = false;

                    if (_model.Table.Algoind == 0)
                    {

                        statusLabel.Content = "Számításnak vége, Új algoritmus futtatáshoz Fájl/Algoritmus Visszavonása.";
                    }
                    else if (_model.Table.Algoind == 1)
                    {

                        statusLabel.Content = "Számításnak vége, Új algoritmus futtatáshoz Fájl/Algoritmus Visszavonása.";
                    }
                    else if (_model.Table.Algoind == 2)
                    {

                        statusLabel.Content = "Számításnak vége, Új algoritmus futtatáshoz Fájl/Algoritmus Visszavonása.";
                    }


                    _model.FindAllMinDistance = false;

                    _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
                }
                else
                {
                    // Unreachable-node failure: the state is reset so the next run starts clean,
                    // and nothing is painted.
                    _model.Restart();
                    _model.ClearEdgeNodes();
                    _tordeDorMinDistanceAlgo.MisGraphConnected = true;
                    _model.FindAllMinDistance = false;
                    _tordeDorMinDistanceAlgo.MisGraphContainsCircle = false;
                    _model.CanPaint = false;
                    statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";
                    MessageBox.Show("Az egyik csúcshoz nem vezet él. Nem találtam utat.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);

                }

            }
            else
            {
                _model.ClearEdgeNodes();
                _tordeDorMinDistanceAlgo.MisGraphConnected = true;
                _tordeDorMinDistanceAlgo.MisGraphContainsCircle = false;
                _model.FindAllMinDistance = false;
                _model.CanPaint = false;
                statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";
                MessageBox.Show("A Gráf tartalmaz negatív kört.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }


        #endregion

        #region Paint

        /// <summary>
        /// Draws one node as a filled circle whose top-left corner is Location, plus its label
        /// roughly centred on Center. The label is shifted left by FontSize/4 per character and up
        /// by FontSize/2. Example: FontSize 20 and label "12" put the text's left edge at Center.X
        /// - 10 and its top at Center.Y - 10. ZIndex 2 for the circle and 3 for the text keeps
        /// labels above circles, and both above edges.
        /// </summary>
        private void PaintNode(Node node)
        {

            Ellipse ellipse = new Ellipse();
            if (node.Visited) ellipse.Fill = _visitedBrush; else ellipse.Fill = _unvisitedBrush;
            ellipse.Width = _model.Diameter;
            ellipse.Height = _model.Diameter;

            ellipse.SetValue(Canvas.LeftProperty, node.Location.X);   // hol keszdődjön a CanVasra Balról
            ellipse.SetValue(Canvas.TopProperty, node.Location.Y);  // hol keszdődjön a Canvasra Felülről
            ellipse.SetValue(Panel.ZIndexProperty, 2);
            drawingCanvas.Children.Add(ellipse);

            TextBlock textBlock = new TextBlock();
            textBlock.Text = node.Label;
            textBlock.Foreground = Brushes.White;
            textBlock.FontSize = _model.FontSize;
            textBlock.TextAlignment = TextAlignment.Center;

            // a Cnvaseon kezdődejön az írás
            textBlock.SetValue(Canvas.LeftProperty, node.Center.X - (_model.FontSize / 4) * node.Label.Length);
            textBlock.SetValue(Canvas.TopProperty, node.Center.Y - _model.FontSize / 2);
            textBlock.SetValue(Panel.ZIndexProperty, 3);
            drawingCanvas.Children.Add(textBlock);

        }


        /// <summary>
        /// Draws an undirected edge as one straight line between node centres or, once the edge has
        /// a bend point, as two lines meeting at CurvePoint. The weight label goes at GetCenter
        /// with ZIndex 2, so it sits above the lines.
        /// </summary>
        private void PaintUndirectedEdge(Edge edge)
        {

            // Negative X and Y together mean there is no bend point. A point with only one
            // negative coordinate is still treated as a bend.
            if (edge.CurvePoint.X < 0 && edge.CurvePoint.Y < 0)
            {

                Line line = new Line();
                line.X1 = edge.FirstNode.Center.X;
                line.X2 = edge.SecondNode.Center.X;
                line.Y1 = edge.FirstNode.Center.Y;
                line.Y2 = edge.SecondNode.Center.Y;
                if (edge.Visited) line.Stroke = _visitedBrush; else line.Stroke = _unvisitedBrush;
                line.StrokeThickness = 3;
                line.SetValue(Panel.ZIndexProperty, 1); // sor mélyÉSEG
                drawingCanvas.Children.Add(line);

                // The label's top-left corner, not its middle, is placed at the position GetCenter
                // returns.
                Point position = edge.GetCenter();

                TextBlock textBlock = new TextBlock();
                textBlock.Text = edge.Weight.ToString();
                textBlock.Foreground = Brushes.White;
                if (edge.Visited) textBlock.Background = _visitedBrush; else textBlock.Background = _unvisitedBrush;
                textBlock.Padding = new Thickness(5);
                textBlock.FontSize = _model.EdgeFontSize;
                textBlock.MinWidth = _model.EdgeLabelSize;
                textBlock.MinHeight = _model.EdgeLabelSize;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.SetValue(Canvas.LeftProperty, position.X);
                textBlock.SetValue(Canvas.TopProperty, position.Y);
                textBlock.SetValue(Panel.ZIndexProperty, 2);
                drawingCanvas.Children.Add(textBlock);

            }
            else
            {

                // The two segments share CurvePoint, so the bend is drawn as a corner.
                Line firstLine = new Line();
                firstLine.X1 = edge.FirstNode.Center.X;
                firstLine.Y1 = edge.FirstNode.Center.Y;
                firstLine.X2 = edge.CurvePoint.X;
                firstLine.Y2 = edge.CurvePoint.Y;

                Line secondLine = new Line();
                secondLine.X1 = edge.CurvePoint.X;
                secondLine.Y1 = edge.CurvePoint.Y;
                secondLine.X2 = edge.SecondNode.Center.X;
                secondLine.Y2 = edge.SecondNode.Center.Y;

                if (edge.Visited)
                {
                    firstLine.Stroke = _visitedBrush;
                    secondLine.Stroke = _visitedBrush;
                }
                else
                {
                    firstLine.Stroke = _unvisitedBrush;
                    secondLine.Stroke = _unvisitedBrush;
                }

                firstLine.StrokeThickness = 3;
                secondLine.StrokeThickness = 3;

                firstLine.SetValue(Panel.ZIndexProperty, 1);
                secondLine.SetValue(Panel.ZIndexProperty, 1);

                drawingCanvas.Children.Add(firstLine);
                drawingCanvas.Children.Add(secondLine);

                Point position = edge.GetCenter();

                TextBlock textBlock = new TextBlock();
                textBlock.Text = edge.Weight.ToString();
                textBlock.Foreground = Brushes.White;
                if (edge.Visited) textBlock.Background = _visitedBrush; else textBlock.Background = _unvisitedBrush;
                textBlock.Padding = new Thickness(5);
                textBlock.FontSize = _model.EdgeFontSize;
                textBlock.MinWidth = _model.EdgeLabelSize;
                textBlock.MinHeight = _model.EdgeLabelSize;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.SetValue(Canvas.LeftProperty, position.X);
                textBlock.SetValue(Canvas.TopProperty, position.Y);
                textBlock.SetValue(Panel.ZIndexProperty, 2);
                drawingCanvas.Children.Add(textBlock);
            }
        }

        // rajzolás metódusa

        private void PaintDirectedEdge(Edge edge)
        {

            // Draws a directed edge. Without a bend point, the whole edge is the arrow path from
            // DrawLinkArrow. With one, a plain line runs from the first node to CurvePoint and the
            // arrow covers CurvePoint to the second node. The weight label is added in both cases.
            if (edge.CurvePoint.X < 0 && edge.CurvePoint.Y < 0)
            {
                drawingCanvas.Children.Add(DrawLinkArrow(edge));
            }
            else
            {

                Line Unarmed = new Line();
                Unarmed.X1 = edge.FirstNode.Center.X;
                Unarmed.Y1 = edge.FirstNode.Center.Y;
                Unarmed.X2 = edge.CurvePoint.X;
                Unarmed.Y2 = edge.CurvePoint.Y;

                if (edge.Visited)
                {
                    Unarmed.Stroke = _visitedBrush;
                }
                else
                {
                    Unarmed.Stroke = _unvisitedBrush;
                }

                Unarmed.StrokeThickness = 3;
                Unarmed.SetValue(Panel.ZIndexProperty, 1);
                drawingCanvas.Children.Add(Unarmed);
                drawingCanvas.Children.Add(DrawLinkArrow(edge));
            }

            // The weight label is added after both branches, so they share it.
            Point position = edge.GetCenter();

            TextBlock textBlock = new TextBlock();
            textBlock.Text = edge.Weight.ToString();
            textBlock.Foreground = Brushes.White;
            if (edge.Visited) textBlock.Background = _visitedBrush; else textBlock.Background = _unvisitedBrush;
            textBlock.Padding = new Thickness(5);
            textBlock.FontSize = _model.EdgeFontSize;
            textBlock.MinWidth = _model.EdgeLabelSize;
            textBlock.MinHeight = _model.EdgeLabelSize;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center; // láthatóság beállítása
            textBlock.VerticalAlignment = VerticalAlignment.Center; // láthatóság beállítása
            textBlock.TextAlignment = TextAlignment.Center; // középre górbítés
            textBlock.SetValue(Canvas.LeftProperty, position.X); // hol keszdődjön a CanVasra Balról
            textBlock.SetValue(Canvas.TopProperty, position.Y); // hol keszdődjön a Canvasra Felülről 
            textBlock.SetValue(Panel.ZIndexProperty, 2);
            drawingCanvas.Children.Add(textBlock);


        }

        // NYÍÚR RAJZOLÓ
        private static Shape DrawLinkArrow(Edge edge)
        {

            // rajzolja a vonalat
            Point P1 = new Point(), P2 = new Point();
            // Builds one Path holding the connector line and a triangular arrowhead. P1 and P2 are
            // the line's ends: the two node centres, or CurvePoint and the second node's centre
            // for a bent edge. Because the method is static, it takes its colours from Brushes
            // rather than from the window's brush fields.
            if (edge.CurvePoint.X < 0 && edge.CurvePoint.Y < 0)
            {
                P1.X = edge.FirstNode.Center.X;
                P1.Y = edge.FirstNode.Center.Y;
                P2.X = edge.SecondNode.Center.X;
                P2.Y = edge.SecondNode.Center.Y;
            }
            else
            {
                P1.X = edge.CurvePoint.X;
                P1.Y = edge.CurvePoint.Y;
                P2.X = edge.SecondNode.Center.X;
                P2.Y = edge.SecondNode.Center.Y;
            }
            GeometryGroup lineGroup = new GeometryGroup();

            // theta is the line's angle in degrees from the positive X axis, with Y growing
            // downward as on the canvas.
            double theta = Math.Atan2(P2.Y - P1.Y, P2.X - P1.X) * 180 / Math.PI; // rajzolja a körívet, amiben a nyíl van

            PathGeometry pathGeometry = new PathGeometry();
            PathFigure pathFigure = new PathFigure();
            // The tip sits at 1/1.03 of the way from P1 to P2, about 97%, so it stops short of the
            // target centre. Example: P1 (0, 0) and P2 (103, 0) put the tip at (100, 0).
            Point p = new Point(P1.X + (P2.X - P1.X) / 1.03, P1.Y + (P2.Y - P1.Y) / 1.03);
            pathFigure.StartPoint = p;

            // ez a nyílhegye
            Point lpoint = new Point(p.X + 6, p.Y + 15);
            // The triangle is first built pointing up, with its base corners 15 below the tip and
            // 6 to either side.
            Point rpoint = new Point(p.X - 6, p.Y + 15);
            LineSegment seg1 = new LineSegment();
            seg1.Point = lpoint;
            pathFigure.Segments.Add(seg1);

            LineSegment seg2 = new LineSegment();
            seg2.Point = rpoint;
            pathFigure.Segments.Add(seg2);

            LineSegment seg3 = new LineSegment();
            seg3.Point = p;
            pathFigure.Segments.Add(seg3);
            pathGeometry.Figures.Add(pathFigure);
            RotateTransform transform = new RotateTransform();

            // Rotating by theta + 90 about the tip turns the upward triangle toward P2. Example:
            // theta 0 (pointing right) gives 90, which swings the base from below the tip to its
            // left, so the arrow points right.
            transform.Angle = theta + 90;
            transform.CenterX = p.X;
            transform.CenterY = p.Y;
            pathGeometry.Transform = transform;

            lineGroup.Children.Add(pathGeometry);

            // The connector runs the full length from P1 to P2 under the arrowhead and shares its
            // stroke.
            LineGeometry connectorGeometry = new LineGeometry();
            connectorGeometry.StartPoint = P1;
            connectorGeometry.EndPoint = P2;
            lineGroup.Children.Add(connectorGeometry);

            Path path = new Path();
            path.Data = lineGroup;
            if (edge.Visited)
            {
                path.Stroke = Brushes.Green;
                path.Fill = Brushes.Green;
            }
            else
            {
                path.Stroke = Brushes.Black;
                path.Fill = Brushes.Black;
            }
            // Fill colours the arrowhead, and a stroke thickness of 3 matches the plain lines.
            path.StrokeThickness = 3;


            return path;

        }

        /// <summary>
        /// Paints every node in Table.Nodes. This only adds shapes, so callers clear drawingCanvas
        /// first when they want a fresh drawing.
        /// </summary>
        private void PaintAllNodes()
        {

            foreach (Node node in _model.Table.Nodes)
            {
                PaintNode(node);
            }

        }

        /// <summary>
        /// Paints every edge in the style chosen by Table.Directind, not by the combo box.
        /// </summary>
        private void PaintAllEdges()
        {

            foreach (Edge edge in _model.Table.Edges)
            {

                if (_model.Table.Directind == (int)DirectStatus.Undirected)
                {
                    PaintUndirectedEdge(edge);
                }
                else
                {
                    PaintDirectedEdge(edge);
                }
            }

        }

        #endregion



        #region COMBOBOX VALTOZTATÁS

        /// <summary>
        /// Runs on every change of directedComboBox, including programmatic ones from
        /// Window_Loaded, loadButton_Click and the Cancel reverts below. A revert sets the index
        /// back to Directind, so the re-entered call takes the plain store path at the end. With
        /// edges present, the edges are either all removed after a prompt (Delautoedge) or
        /// converted in place.
        /// </summary>
        private void directedComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)  // irányítottás combobox érték változás
        {
            _model.Del = false;

            Boolean containsnegativeedge = false;

            // Scans for any negative weight. Only the switch to undirected uses the result.
            foreach (Edge e1 in _model.Table.Edges)
            {
                if (e1.Weight < 0)
                {
                    containsnegativeedge = true;
                    break;
                }
            }

            // This branch runs only when there is an edge and the chosen index differs
            // from the stored Directind. Otherwise the index is just stored.
            if (_model.Table.HasEdges() && (!(directedComboBox.SelectedIndex == _model.Table.Directind)))
            {
                if (_model.Delautoedge)  // ha törlés automatikjus
                {
                    // OK hands the reset to the model's directedComboBoxSelectionChanged, clears
                    // the edge list and the canvas, and stores the new direction. Cancel puts the
                    // combo box back.
                    MessageBoxResult result = MessageBox.Show("Irányítottságot akarsz váltani, törlődni fognak az éleid.", "Figyelmeztetés", MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {

                        _model.Restart();
                        // combókat módosítjuk
                        _model.directedComboBoxSelectionChanged();   // alapból algoritmus view frissítés:  
                        findAllMinDistanceBtn.IsEnabled = true;
                        findMinDistanceBtn.IsEnabled = true;

                        distanceList.Items.Clear(); // kiürítjuk a listboxot

                        drawingCanvas.Children.Clear(); // letakarítjuk a vásznat
                        PaintAllNodes(); // kirajzoltatjuk mindent

                        // Maps the combo index to DirectStatus: 0 is undirected, and any other
                        // index is directed.
                        if (directedComboBox.SelectedIndex == 0)
                        {
                            _model.Table.Directind = (int)DirectStatus.Undirected; // mennyi az értéke, irányítatlat
                        }
                        else
                        {
                            _model.Table.Directind = (int)DirectStatus.Directed; // irányított
                        }
                        _model.Restart();

                        dataDistanceGrid.Children.Clear();
                        dataDistanceGrid.RowDefinitions.Clear();
                        dataDistanceGrid.ColumnDefinitions.Clear();

                        PaintAllNodes();
                        PaintAllEdges();


                        _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket

                        findMinDistanceBtn.IsEnabled = true;
                        findAllMinDistanceBtn.IsEnabled = true;

                        statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";
                    }

                    else
                    {  // ha cancelt nyom visszanyürzzuk a kombót
                        directedComboBox.SelectedIndex = _model.Table.Directind;
                    }

                }
                else // ha irányítatlat  irányítottásra változtatunk >> irány
                {
                    // Switch from directed to undirected. Negative weights are refused on
                    // undirected graphs elsewhere (createEdgeBtn_Click), so the user is asked
                    // first. OK removes the negative edges and their list entries, then merges
                    // parallel edges. Without negative edges, merging happens first and the
                    // direction changes afterwards.
                    if (directedComboBox.SelectedIndex == 0)
                    {
                        if (containsnegativeedge)
                        {
                            MessageBoxResult result = MessageBox.Show("A gráf tartalmaz negatív élt ami törlődni fog.", "Figyelmeztetés", MessageBoxButton.OKCancel);

                            if (result == MessageBoxResult.OK)
                            {

                                _model.Table.Directind = (int)DirectStatus.Undirected;
                                // Undirected edges live in both endpoints' lists, so each edge is
                                // added to its SecondNode's list.
                                foreach (Edge edge in _model.Table.Edges)
                                {
                                    edge.SecondNode.Edges.Add(edge);
                                }

                                // Negative edges are removed from the table, and every node's list
                                // is then pruned to match.
                                _model.Table.Edges.RemoveAll(a => a.Weight < 0);

                                foreach (Node node in _model.Table.Nodes)
                                {
                                    node.Edges.RemoveAll(b => !_model.Table.Edges.Contains(b));
                                }

                                // Entries that contain a minus sign are the ones with negative
                                // weights, since labels are non-negative integers and the
                                // separator is "=>". FindAll returns a separate list, so removing
                                // entries does not disturb the loop.
                                foreach (string s in _model.Table.ListBoxElements.FindAll(b => b.Contains("-")))
                                {

                                    _model.Table.ListBoxElements.Remove(s);
                                }

                                // StackedEdges reports node pairs joined by more than one edge.
                                // The warning says DeleteStackedEdges keeps the lower-weight edge.
                                if (_model.StackedEdges())
                                {
                                    
                                    MessageBox.Show("A gráf tartalmazott olyan csúcsokat, amelyek között két él is húzódott \r\n Itt a rövidebb súlyú él maradt meg.", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    _model.DeleteStackedEdges();
                                }
                            }
                            else
                            {

                                directedComboBox.SelectedIndex = _model.Table.Directind;
                            }

                        }
                        else
                        {
                            if (_model.StackedEdges())
                            {
                                MessageBox.Show("A gráf tartalmazott olyan csúcsokat, amelyek között két él is húzódott \r\n Itt a rövidebb súlyú él maradt meg.", "Figyelmeztetés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                _model.DeleteStackedEdges();
                            }

                            _model.Table.Directind = (int)DirectStatus.Undirected;
                            foreach (Edge edge in _model.Table.Edges)  // irányítatlan . él után írjuk
                            {
                                edge.SecondNode.Edges.Add(edge);
                            }


                        }

                        // The edge list is rebuilt from Edges and renumbered 1 to n in edge order.
                        // Example: with edges 1=>2 (weight 4) and 2=>3 (weight 1), the list
                        // becomes "1. él súlya (1=>2): 4" and "2. él súlya (2=>3): 1".
                        _model.Table.ListBoxElements.Clear();
                        if (_model.Table.Edges.Count != 0) // ha irányítatlannal indított
                        {
                            for (int i = 0; i < _model.Table.Edges.Count; i++)
                            {
                                _model.Table.ListBoxElements.Add((i + 1).ToString() + ". él súlya (" + _model.Table.Edges[i].FirstNode.Label + "=>" + _model.Table.Edges[i].SecondNode.Label + "): " + _model.Table.Edges[i].Weight.ToString());
                            }
                        }

                        distanceList.Items.Clear();
                        foreach (string s in _model.Table.ListBoxElements)
                        {

                            distanceList.Items.Add(s);

                        }

                    }
                    else
                    {

                        // Switch from undirected to directed. Each edge stays but is removed from
                        // its SecondNode's list, leaving it only on FirstNode, which is the
                        // storage rule for directed edges. No edges are deleted in this direction.
                        _model.Table.Directind = (int)DirectStatus.Directed;
                        foreach (Edge edge in _model.Table.Edges)
                        {
                            edge.SecondNode.Edges.Remove(edge);
                        }

                    }



                    // Shared tail of both conversions: redraw, clear any distance table and the
                    // endpoint pair, and re-enable the run buttons.
                    drawingCanvas.Children.Clear(); // letakarítjuk

                    _model.Restart();

                    // Dátumrács ürítése

                    dataDistanceGrid.Children.Clear();  // ha nem voot lefutva algoritmus
                    dataDistanceGrid.RowDefinitions.Clear();
                    dataDistanceGrid.ColumnDefinitions.Clear();

                    PaintAllNodes(); // mindent újra rajzolunk
                    PaintAllEdges();

                    _model.ClearEdgeNodes();

                    findMinDistanceBtn.IsEnabled = true;
                    findAllMinDistanceBtn.IsEnabled = true;
                    statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

                }


            }
            else
            {

                // No edges, or no real change of direction: the chosen direction is just stored.
                if (directedComboBox.SelectedIndex == 0)
                {
                    _model.Table.Directind = (int)DirectStatus.Undirected; // irányítatlan
                }
                else
                {
                    _model.Table.Directind = (int)DirectStatus.Directed; // irányított
                }

            }

        }

        /// <summary>
        /// Refuses any typed text that contains a character other than a digit, '.' or '-'. Where
        /// those characters appear is not checked, so "1-2" can be typed; the button handlers then
        /// reject it through TryParse.
        /// </summary>
        private void create_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {

            Regex newregex = new Regex("[^0-9.-]+"); // csak szám, pont és mínuszjel
            if (newregex.IsMatch(e.Text))
                e.Handled = true;

        }

        /// <summary>
        /// Stores the chosen algorithm index in Algoind and resets the view. Switching to Dijkstra
        /// while negative edges exist asks first and, on OK, removes those edges. Cancel sets the
        /// box back to Algoind, which re-enters this handler with that index.
        /// </summary>
        private void wMinDistanceComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _model.Del = false;

            Boolean containsnegativeedge = false;

            foreach (Edge e1 in _model.Table.Edges)
            {
                if (e1.Weight < 0)
                {
                    containsnegativeedge = true;
                    break;
                }
            }

            _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket

            findAllMinDistanceBtn.IsEnabled = true;
            findMinDistanceBtn.IsEnabled = true;

            if (wMinDistanceComboBox.SelectedIndex == 0)
            {

                // The confirm path runs only when there is a node, the index actually
                // changes and a negative edge exists. Otherwise the branch below just selects
                // Dijkstra.
                if (_model.Table.HasNodes() && !(wMinDistanceComboBox.SelectedIndex == _model.Table.Algoind) && containsnegativeedge)
                {
                    MessageBoxResult result = MessageBox.Show("A gráf tartalmaz negatív élt ami törlődni fog.", "Figyelmeztetés", MessageBoxButton.OKCancel);

                    if (result == MessageBoxResult.OK)
                    {

                        // Algoind is changed before the repaint, so PaintAllEdges and later runs
                        // see Dijkstra.
                        _model.Table.Algoind = 0;
                        _model.Restart();

                        dataDistanceGrid.Children.Clear();
                        dataDistanceGrid.RowDefinitions.Clear();
                        dataDistanceGrid.ColumnDefinitions.Clear();

                        PaintAllNodes();
                        PaintAllEdges();


                        _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
                        findMinDistanceBtn.IsEnabled = true;
                        findAllMinDistanceBtn.IsEnabled = true;
                        statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

                        // Same removal as in the switch to undirected: the table first, then each
                        // node's list, then the matching list entries.
                        _model.Table.Edges.RemoveAll(a => a.Weight < 0);

                        foreach (Node node in _model.Table.Nodes)
                        {
                            node.Edges.RemoveAll(b => !_model.Table.Edges.Contains(b));
                        }

                        foreach (string s in _model.Table.ListBoxElements.FindAll(b => b.Contains("-")))
                        {

                            _model.Table.ListBoxElements.Remove(s);
                        }

                        // Renumbers the remaining entries to position + 1 and refreshes their
                        // endpoints and weights. The list is then rebuilt from scratch below.
                        for (int i = 0; i < _model.Table.Edges.Count; i++)
                        {
                            string[] s = _model.Table.ListBoxElements[i].Split('.');
                            s[0] = (i + 1).ToString();
                            string[] s1 = s[1].Split(':');
                            string[] s1x = s1[0].Split('(');
                            s1x[1] = _model.Table.Edges[i].FirstNode.Label + "=>" + _model.Table.Edges[i].SecondNode.Label + ")";
                            s1[0] = String.Join("(", s1x);
                            s1[1] = _model.Table.Edges[i].Weight.ToString();
                            s[1] = String.Join(": ", s1);
                            _model.Table.ListBoxElements[i] = String.Join(".", s);
                            distanceList.Items.Add(_model.Table.ListBoxElements[i]);
                        }

                        distanceList.Items.Clear();
                        foreach (string s in _model.Table.ListBoxElements)
                        {

                            distanceList.Items.Add(s);

                        }

                        drawingCanvas.Children.Clear();
                        PaintAllNodes();
                        PaintAllEdges();

                    }
                    else
                    {

                        // Cancel: the re-entered handler stores the old index again.
                        wMinDistanceComboBox.SelectedIndex = _model.Table.Algoind;
                    }

                }
                else
                {
                    _model.Table.Algoind = 0;
                    _model.Restart();

                    dataDistanceGrid.Children.Clear();
                    dataDistanceGrid.RowDefinitions.Clear();
                    dataDistanceGrid.ColumnDefinitions.Clear();

                    PaintAllNodes();
                    PaintAllEdges();


                    _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
                    findMinDistanceBtn.IsEnabled = true;
                    findAllMinDistanceBtn.IsEnabled = true;
                    statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

                }

            }
            else if (wMinDistanceComboBox.SelectedIndex == 1)
            {

                // The Bellman-Ford variants accept negative weights, so choosing them needs no
                // check or removal.
                _model.Table.Algoind = 1;

                _model.Restart();

                dataDistanceGrid.Children.Clear();
                dataDistanceGrid.RowDefinitions.Clear();
                dataDistanceGrid.ColumnDefinitions.Clear();

                PaintAllNodes();
                PaintAllEdges();


                _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
                findMinDistanceBtn.IsEnabled = true;
                findAllMinDistanceBtn.IsEnabled = true;
                statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

            }
            else if (wMinDistanceComboBox.SelectedIndex == 2)
            {

                // Same reset as for index 1, storing Algoind 2.
                _model.Table.Algoind = 2;
                _model.Restart();

                dataDistanceGrid.Children.Clear();
                dataDistanceGrid.RowDefinitions.Clear();
                dataDistanceGrid.ColumnDefinitions.Clear();

                PaintAllNodes();
                PaintAllEdges();


                _model.ClearEdgeNodes(); // Kitöröljük  a korábbi éleket
                findMinDistanceBtn.IsEnabled = true;
                findAllMinDistanceBtn.IsEnabled = true;
                statusLabel.Content = "Csúcs rajzolásához kattints a füleletre.";

            }

        }
        #endregion

    }
}
