/*
 * Represents one filled polygon of the contour drawing: its vertices, a color, and two per-vertex
 * value arrays sized to the vertex count. It can also convert its outline to SQL Server geometry
 * text.
 */
using MeldaZa.CoreAssets.Infrastructure.Data;
using System.Drawing;
using System.Linq;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours
{
    public sealed class DrawingElement
    {
        private Color _color;
        private readonly Point3D[] _points;
        private readonly double[] _pointValues;
        private readonly double[] _displacementValues;

        public DrawingElement(params Point[] points)
        {
            // 2D points are lifted to Point3D using X and Y only. The value arrays get the same
            // length, so index i in each array refers to vertex i.
            _points = points.Select(a => new Point3D(a.X, a.Y)).ToArray();
            _pointValues = new double[Points.Length];
            _displacementValues = new double[Points.Length];
        }

        public DrawingElement(params Point3D[] points)
        {
            // A params array is stored as given, so an array passed in directly is the same array
            // this element keeps.
            _points = points;
            _pointValues = new double[Points.Length];
            _displacementValues = new double[Points.Length];
        }

        /// <summary>
        /// This constructor leaves the points and both value arrays null.
        /// </summary>
        public DrawingElement() { }

        public Color Color
        {
            get => _color;
            set => _color = value;
        }

        public Point3D[] Points => _points;

        public double[] PointValues => _pointValues;

        public double[] DisplacementValues => _displacementValues;

        public string ToGeometrySql()
        {
            var polygonPoints = Points.ToList();
            // Closes the ring by appending the first point when the last one differs. For example,
            // vertices A, B, C become A, B, C, A.
            if (polygonPoints.Count > 0 && polygonPoints[0] != polygonPoints.Last())
            {
                polygonPoints.Add(polygonPoints[0]);
            }

            // Coordinates are written with the invariant culture, so the decimal separator is a
            // period whatever the machine locale is. Any Z value is left out.
            string polygon = "POLYGON ((" +
                string.Join(", ", polygonPoints.Select(a => a.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + a.Y.ToString(System.Globalization.CultureInfo.InvariantCulture))) +
                "))";

            // The second argument of STGeomFromText is the spatial reference id attached to the
            // polygon.
            return "select geometry::STGeomFromText('" + polygon + "', 4326)";
        }
    }
}
