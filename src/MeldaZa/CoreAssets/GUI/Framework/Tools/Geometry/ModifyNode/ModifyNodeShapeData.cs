using System.Collections.Generic;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode
{
    /// <summary>
    /// A vertex of a shape being moved: the shape and polygon it belongs to, the polygon's points,
    /// the positions holding the vertex (both ends of a closed ring hold the first vertex) and its
    /// two neighbours, whose edges follow the vertex.
    /// </summary>
    public class ModifyNodeShapeData
    {
        public ModifyNodeShapeData(ShapeDataModel shape, PolygonData polygon, IList<Point3D> points3D, IList<int> indexesOfPointsToUpdate,
            int polygonIndex, int pointIndex, int previousIndex, int nextIndex)
        {
            Shape = shape;
            Polygon = polygon;
            Points3D = points3D;
            IndexesOfPointsToUpdate = indexesOfPointsToUpdate;
            PolygonIndex = polygonIndex;
            PointIndex = pointIndex;
            StartPoint1 = points3D[previousIndex];
            StartPoint2 = points3D[nextIndex];
        }

        public ShapeDataModel Shape { get; }

        public PolygonData Polygon { get; }

        public IList<Point3D> Points3D { get; }

        public IList<int> IndexesOfPointsToUpdate { get; }

        public int PolygonIndex { get; }

        public int PointIndex { get; }

        /// <summary>
        /// The vertex being moved.
        /// </summary>
        public Point3D Point3D => Points3D[PointIndex];

        /// <summary>
        /// The point the move is measured from: the vertex itself.
        /// </summary>
        public Point3D VisualCenterPoint => Point3D;

        public Point3D StartPoint1 { get; }

        public Point3D StartPoint2 { get; }

        /// <summary>
        /// The two edges that end at the vertex.
        /// </summary>
        public IList<SegmentData> LineSegments => new List<SegmentData>
        {
            new SegmentData(PointsConverter.ToPoint2D(StartPoint1), PointsConverter.ToPoint2D(Point3D)),
            new SegmentData(PointsConverter.ToPoint2D(StartPoint2), PointsConverter.ToPoint2D(Point3D))
        };
    }
}
