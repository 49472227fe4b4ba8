namespace TordeDor.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Globalization;
    using TordeDor.Model;

    /// <summary>
    /// DistanceDialog.xaml interakciójának logikája
    /// </summary>
    public partial class DistanceDialog : Window
    {

        #region Attributes

        Double _distance;
        Int32 _directind;
        Int32 _algoind;
        // The weight is read with a decimal comma whatever the system's culture.
        static readonly CultureInfo _decimalComma = CultureInfo.GetCultureInfo("hu-HU");

        #endregion

        #region Properties
        public Double Distance
        {
            get { return _distance; }
        }

        #endregion

        #region Constructors

        //Lehetosseg él hosszának megadására
        //algoritmus illetve irányítottsági index átadása
        public DistanceDialog(Int32 di, Int32 ai)
        {
            InitializeComponent();
            _directind = di;
            _algoind = ai;

            // Stays 0 if the dialog is cancelled before any parse, and a failed TryParse also
            // resets it to 0.
            _distance = 0;
        }
        #endregion

        #region Events

        private void Window_Closing(object sender, CancelEventArgs e)
        {

            // A negative value refused by okBtn_Click is still in _distance after the warning.
            // This keeps the dialog from closing with true for it.
            if ((_algoind == 0 || _directind == (int)DirectStatus.Undirected) && _distance < 0)
            {
                //error, returning false
                DialogResult = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //setting the focus to the textbox
            distanceTextBox.Focus();
        }

        /// <summary>
        /// Branch order matters: the Dijkstra check runs before the directed branch, so a negative
        /// weight is refused under algorithm 0 even on a directed graph. Empty or unparsable text
        /// matches no branch, and the dialog stays open without a message. Direction indexes other
        /// than 0 and 1 are never accepted. Dots become commas, and the text is read in a
        /// decimal-comma culture, so "2.5" parses as 2,5.
        /// </summary>
        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            /* 
             * Beolvasás
             * szigorú: nem lehet üres, és számmá kell tudni alakítani
             * (a pontot tizedesvesszőre cseréljük)
             */
             
            if(!String.IsNullOrEmpty(distanceTextBox.Text) && Double.TryParse(distanceTextBox.Text.Replace('.', ','), NumberStyles.Float | NumberStyles.AllowThousands, _decimalComma, out _distance) && _directind == (int)DirectStatus.Undirected && _distance >= 0)
            {   
                DialogResult = true;
            }
            //dijkstra esetén nem szabad negatív élsúly
            else if (!String.IsNullOrEmpty(distanceTextBox.Text) && Double.TryParse(distanceTextBox.Text.Replace('.', ','), NumberStyles.Float | NumberStyles.AllowThousands, _decimalComma, out _distance) && _algoind == 0 && _distance < 0)
            {
                MessageBox.Show("Dijkstra Algoritmus nem tartalmazhat negatív élt.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            // ha van beadva súly ÉS a gráf irányított, a negatívot is megengedjük
            else if (!String.IsNullOrEmpty(distanceTextBox.Text) && Double.TryParse(distanceTextBox.Text.Replace('.', ','), NumberStyles.Float | NumberStyles.AllowThousands, _decimalComma, out _distance) && _directind == (int)DirectStatus.Directed)
            {
                DialogResult = true;
            }
            // ha irányítatlan gráfba akar negatívat írni
            else if (!String.IsNullOrEmpty(distanceTextBox.Text) && Double.TryParse(distanceTextBox.Text.Replace('.', ','), NumberStyles.Float | NumberStyles.AllowThousands, _decimalComma, out _distance) && _directind == (int)DirectStatus.Undirected && _distance < 0)
            {
                MessageBox.Show("Irányítatlan gráfon nem lehet negatív él.", "Hiba", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            /*
             * Egyéb esetben nem adunk vissza true-t -> nem csinálunk semmit
             */
        }
    }
    #endregion
}
