using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Media3D;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// Represents a data required to create a triangle.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public struct SystemTriangleData
    {
        /// <summary>
        /// default(SystemTriangleData) leaves all three points at (0, 0, 0).
        /// </summary>
        private Point3D point1;
        private Point3D point2;
        private Point3D point3;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemTriangleData"/> struct.
        /// </summary>
        /// <param name="point1">The point1.</param>
        /// <param name="point2">The point2.</param>
        /// <param name="point3">The point3.</param>
        /// <param name="offset">The offset.</param>
        public SystemTriangleData(Point point1, Point point2, Point point3, double offset)
        {
            // X and Y are kept and every vertex gets the same Z, so the triangle lies flat at
            // height offset. For example, point (2, 3) with offset 1.5 becomes (2, 3, 1.5).
            this.point1 = new Point3D(point1.X, point1.Y, offset);
            this.point2 = new Point3D(point2.X, point2.Y, offset);
            this.point3 = new Point3D(point3.X, point3.Y, offset);
        }

        #region Factory methods
        /// <summary>
        /// Creates an instance of <see cref="SystemTriangleData"/> type.
        /// </summary>
        /// <param name="vertex1">The vertex1.</param>
        /// <param name="vertex2">The vertex2.</param>
        /// <param name="vertex3">The vertex3.</param>
        /// <param name="offset">The offset.</param>
        internal SystemTriangleData(TriangleNet.Geometry.Vertex vertex1, TriangleNet.Geometry.Vertex vertex2, TriangleNet.Geometry.Vertex vertex3, double offset)
        {
            // Same mapping as the Point overload, applied to Triangle.NET mesh vertices.
            this.point1 = new Point3D(vertex1.X, vertex1.Y, offset);
            this.point2 = new Point3D(vertex2.X, vertex2.Y, offset);
            this.point3 = new Point3D(vertex3.X, vertex3.Y, offset);
        }
        #endregion

        /// <summary>
        /// Point 1.
        /// </summary>
        public Point3D Point1
        {
            get { return point1; }
            // This is a struct, so setting a point on a copy, such as a value read from a list,
            // leaves the stored triangle unchanged.
            set { point1 = value; }
        }

        /// <summary>
        /// Point 2.
        /// </summary>
        public Point3D Point2
        {
            get { return point2; }
            set { point2 = value; }
        }

        /// <summary>
        /// Point 3.
        /// </summary>
        public Point3D Point3
        {
            get { return point3; }
            set { point3 = value; }
        }

        /// <summary>
        /// Gets the points.
        /// </summary>
        /// <returns>The three points of the triangle.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public System.Collections.Generic.IList<Point3D> GetPoints()
        {
            // Builds a new list on each call, in the order Point1, Point2, Point3. Point3D is a
            // value type, so editing the list does not change this triangle.
            return new System.Collections.Generic.List<Point3D>
            {
                Point1, Point2, Point3            };
        }
    }
}
