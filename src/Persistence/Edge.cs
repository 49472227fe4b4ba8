namespace TordeDor.Persistence
{
    using System;
    using System.Windows;

    /// <summary>
    /// TordeDor Edge típus.
    /// </summary>
    public class Edge : IComparable<Edge>
    {
        // vár. érték az éle hosszára
        private Double _weight;

        // első és második csúcs, illetve a görbítési pont értéke
        private Node _firstNode;
        private Node _secondNode;
        private Point _center;
        /// <summary>
        /// (-1, -1) marks a straight edge. GetCenter treats a point as that marker only when both
        /// coordinates are negative.
        /// </summary>
        private Point _curvepoint;

        // átmérő (csak működéshez kellő információként átmérő)
        private const Double _diameter = 20;

        private Boolean visited;

        /// <summary>
        /// Él konstruktora.
        /// </summary>
        /// <param name="firstNode">Kiindulási csúcs.</param>
        /// <param name="secondNode">Végpont.</param>
        public Edge(Node firstNode, Node secondNode)
        {
            _firstNode = firstNode;
            _secondNode = secondNode;
            _curvepoint = new Point(-1, -1);
            visited = false;
        }

        /// <summary>
        /// Él konstruktora, súlyozott élekhez.
        /// </summary>
        /// <param name="firstNode">Kiindulási csúcs.</param>
        /// <param name="secondNode">Végpont.</param>
        /// <param name="weight">Él hossza.</param>
        public Edge(Node firstNode, Node secondNode, Double weight) : this(firstNode, secondNode)
        {
            _weight = weight;
            _curvepoint = new Point(-1, -1);
        }

        /// <summary>
        /// Kiindulópont első csúcs.
        /// </summary>
        public Node FirstNode
        {
            get { return _firstNode; }
            set { _firstNode = value; }
        }
        /// <summary>
        /// Kiindulópont másik csúcsa.
        /// </summary>
        public Node SecondNode
        {
            get { return _secondNode; }
            set { _secondNode = value; }
        }
        /// <summary>
        /// Görbítési pont.
        /// </summary>
        public Point CurvePoint
        {
            get { return _curvepoint; }
            set { _curvepoint = value; }
        }

        /// <summary>
        /// Él hossza.
        /// </summary>
        public Double Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        /// <summary>
        /// Él közepének x-y koordinátái.
        /// </summary>
        public Point Center
        {
            get { return _center; }
            set { _center = value; }
        }

        /// <summary>
        /// Él közepének lekérdezése.
        /// </summary>
        /// <returns>Az él közepe, görbített él esetén a görbítési pont.</returns>
        public Point GetCenter()
        {
            // For a straight edge the midpoint is the smaller coordinate plus half the gap. For
            // example, nodes at (10,40) and (30,0) give (20,20).
            if (_curvepoint.X < 0 && _curvepoint.Y < 0)
            {
                Double calcX = Math.Abs(_firstNode.Location.X - _secondNode.Location.X)/2;
                Double calcY = Math.Abs(_firstNode.Location.Y - _secondNode.Location.Y)/2;

                if (_firstNode.Location.X > _secondNode.Location.X) { calcX += _secondNode.Location.X; }else{ calcX += _firstNode.Location.X; }
                if (_firstNode.Location.Y > _secondNode.Location.Y) { calcY += _secondNode.Location.Y; }else{ calcY += _firstNode.Location.Y; }

                // The result is cached in _center, which HasPoint reads.
                _center = new Point(calcX, calcY);

            }
            else
            {
                _center = _curvepoint;
                    
            }
            return _center;
        }

        /// <summary>
        /// Tests against the cached _center, so GetCenter or the Center setter must run after nodes
        /// move. A click within 20 units of the center counts as a hit.
        /// </summary>
        public Boolean HasPoint(Point p)
        {
            /*
             * Megkapott paraméter: kattintás helye
             * Ezek a műveletek a pitágorász-tétel alapján megmondják, hogy a pont
             * az él közepétől számított átmérőnyi távolságon belül van-e, azaz rákattintottunk-e az adott élre
             *
             * kattintás.x - közép.x négyzete + kattintás.y - közép.y négyzete gyökvonása
             * ha ez nem nagyobb az átmérőnél, akkor benne van
             */

            Double a = Math.Pow(p.X - _center.X, 2);
            Double b = Math.Pow((p.Y - _center.Y), 2);
            Double r = Math.Sqrt(a + b);

            return r <= _diameter;
        }

        public Int32 CompareTo(Edge otherEdge)
        {
            // Orders edges by weight only, so edges of equal weight compare as equal whatever
            // their endpoints.
            return this.Weight.CompareTo(otherEdge.Weight);
        }

        /// <summary>
        /// Meglátogatott él.
        /// </summary>
        public Boolean Visited
        {
            get { return visited; }
            set { visited = value; }
        }
    }

}
