using System.Collections.Generic;
using System.Linq;
using ClipperLib;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using Microsoft.SqlServer.Types;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// One closed ring of a shape: its vertices (the last one repeats the first), the segments
    /// between them, and whether it is an opening of a parent polygon.
    /// </summary>
    public class PolygonData
    {
        /// <summary>
        /// The least number of vertices that encloses an area.
        /// </summary>
        public const int MinNumberOfPoints = 3;

        private List<Point3D> points3D;
        private List<Point> points2D;
        private List<SegmentData> segments;
        private SqlGeometry sqlGeometry;
        private BoundingBoxData boundingBoxData;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolygonData"/> class.
        /// </summary>
        /// <param name="points">The vertices; the first is repeated at the end if it is not there yet.</param>
        /// <param name="polygonType">The type of the polygon.</param>
        /// <param name="removeConsecutiveDuplicates">Whether repeated consecutive vertices are dropped.</param>
        public PolygonData(IEnumerable<Point3D> points, PolygonType polygonType = PolygonType.Undefined, bool removeConsecutiveDuplicates = true)
        {
            PolygonType = polygonType;
            SetPoints(points, removeConsecutiveDuplicates);
        }

        public PolygonType PolygonType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this polygon is a hole in its parent.
        /// </summary>
        public bool IsOpening { get; set; }

        /// <summary>
        /// Gets or sets the polygon this one is an opening of.
        /// </summary>
        public PolygonData ParentPolygon { get; set; }

        public List<PolygonData> ChildPolygons { get; } = new List<PolygonData>();

        public List<PolygonData> PossibleParentPolygons { get; } = new List<PolygonData>();

        public IReadOnlyList<Point3D> Points3D => points3D;

        public IReadOnlyList<Point> Points2D => points2D;

        public int Points2DCount => points2D.Count;

        /// <summary>
        /// Gets the segments; the segment at index k starts at vertex k.
        /// </summary>
        public List<SegmentData> Segments => segments ?? (segments = Enumerable.Range(0, System.Math.Max(0, points2D.Count - 1))
            .Select(i => new SegmentData(points2D[i], points2D[i + 1])).ToList());

        /// <summary>
        /// Gets the vertices (without the closing one) scaled to integers for clipping.
        /// </summary>
        public List<IntPoint> IntPoints => PointsConverter.Convert(points3D.Take(System.Math.Max(0, points3D.Count - 1)));

        /// <summary>
        /// Gets the polygon as a spatial geometry (made valid).
        /// </summary>
        public SqlGeometry SqlGeometry => sqlGeometry ?? (sqlGeometry = SqlGeometryHelper.ConstructGeometry(points2D, true));

        /// <summary>
        /// Gets or sets the bounding rectangle kept with a stored polygon.
        /// </summary>
        public Rect BoundingRect { get; set; }

        public BoundingBoxData BoundingBoxData => boundingBoxData ?? (boundingBoxData = new BoundingBoxData(points2D));

        /// <summary>
        /// Gets the enclosed area, whatever the vertex order.
        /// </summary>
        public double Area => System.Math.Abs(Segments.Sum(s => s.StartPoint.X * s.EndPoint.Y - s.EndPoint.X * s.StartPoint.Y)) / 2;

        /// <summary>
        /// Gets a value indicating whether the polygon is convex.
        /// </summary>
        public bool IsConvex => GeometryHelper.IsConvexPolygon(points2D);

        /// <summary>
        /// Replaces the vertices.
        /// </summary>
        public void Reconstruct(IEnumerable<Point> points) => SetPoints(PointsConverter.ToPoints3D(points), true);

        public void Reconstruct(IEnumerable<Point3D> points) => SetPoints(points.ToList(), true);

        /// <summary>A copy moved by the vector.</summary>
        public PolygonData Translate(Vector change) => Translate(change.X, change.Y);

        /// <summary>A copy moved by the point's coordinates.</summary>
        public PolygonData Translate(Point change) => Translate(change.X, change.Y);

        public PolygonData Translate(double dx, double dy) =>
            new PolygonData(points3D.Select(p => new Point3D(p.X + dx, p.Y + dy, p.Z)), PolygonType) { IsOpening = IsOpening };

        /// <summary>A copy scaled about the origin.</summary>
        public PolygonData Scale(double sx, double sy) =>
            new PolygonData(points3D.Select(p => new Point3D(p.X * sx, p.Y * sy, p.Z)), PolygonType) { IsOpening = IsOpening };

        /// <summary>
        /// Whether the point is inside the polygon or on one of its segments.
        /// </summary>
        public bool IsInsideOrOnEdge(Point point) =>
            GeometryHelper.CheckIfPointIsInPolygon(points2D, points2D.Count, point) ||
            Segments.Any(s => GeometryHelper.IsPointOnSegment(point, s.StartPoint, s.EndPoint));

        private void SetPoints(IEnumerable<Point3D> points, bool removeConsecutiveDuplicates)
        {
            var list = points.ToList();
            if (removeConsecutiveDuplicates)
                list.RemoveConsecutiveDuplicates();
            if (list.Count > 0 && list[0] != list[list.Count - 1])
                list.Add(list[0]);
            points3D = list;
            points2D = PointsConverter.ToPoints2D(list);
            segments = null;
            sqlGeometry = null;
            boundingBoxData = null;
        }
    }
}
