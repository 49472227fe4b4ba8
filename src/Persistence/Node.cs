namespace TordeDor.Persistence
{
    using System;
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// TordeDor Node típus.
    /// </summary>
    public class Node
    {
        // a kör bal felső sarka és közepe
        private Point _location;
        private Point _center;

        // csúcs felirata (sorszáma) és átmérője
        private String _label;
        private Double _diameter;

        // a csúcsból induló élek
        private List<Edge> _edges;

        private Boolean _visited;

        /// <summary>
        /// Csúcs konstruktora.
        /// </summary>
        /// <param name="location">A kör bal felső sarka.</param>
        /// <param name="center">A kör közepe.</param>
        /// <param name="label">Csúcs felirata.</param>
        /// <param name="diameter">Csúcs átmérője.</param>
        public Node(Point location, Point center, String label, Double diameter)
        {
            _location = location;
            _center = center;
            _label = label;
            _diameter = diameter;
            _edges = new List<Edge>();
            _visited = false;
        }

        /// <summary>
        /// A kör bal felső sarka.
        /// </summary>
        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// A kör közepe.
        /// </summary>
        public Point Center
        {
            get { return _center; }
            set { _center = value; }
        }

        /// <summary>
        /// Csúcs felirata.
        /// </summary>
        public String Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// Csúcs átmérője.
        /// </summary>
        public Double Diameter
        {
            get { return _diameter; }
        }

        /// <summary>
        /// A csúcs élei.
        /// </summary>
        public List<Edge> Edges
        {
            get { return _edges; }
        }

        /// <summary>
        /// Meglátogatott csúcs.
        /// </summary>
        public Boolean Visited
        {
            get { return _visited; }
            set { _visited = value; }
        }

        /// <summary>
        /// Rákattintottunk-e a csúcsra: a pont a kör közepétől legfeljebb fél átmérőnyire van.
        /// </summary>
        public Boolean HasPoint(Point p)
        {
            Double a = Math.Pow(p.X - _center.X, 2);
            Double b = Math.Pow(p.Y - _center.Y, 2);
            Double r = Math.Sqrt(a + b);

            return r <= _diameter / 2;
        }
    }

}
