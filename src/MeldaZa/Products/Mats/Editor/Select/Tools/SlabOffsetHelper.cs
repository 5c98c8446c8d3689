using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    /// <summary>
    /// The outline rules of the offset slab and offset slab edge tools.
    /// </summary>
    internal static class SlabOffsetHelper
    {
        /// <summary>
        /// The signed distance from the slab's outline to the point: positive outside, negative inside.
        /// </summary>
        public static double GetOffset(PolygonData polygon, DataPoint point)
        {
            var distance = polygon.Segments.Min(segment => GeometryHelper.Distance(point,
                GeometryHelper.ProjectPointOnSegmentClamped(segment.StartPoint, segment.EndPoint, point) ?? segment.StartPoint));
            return polygon.IsInsideOrOnEdge(point) ? -distance : distance;
        }

        /// <summary>
        /// The closed outline offset by the distance, or null when the offset leaves no single outline.
        /// </summary>
        public static List<DataPoint> GetOffsetOutline(PolygonData polygon, double offset)
        {
            var points = BooleanOperationsHelper.OffsetPoints(polygon.Points2D.ToList(), offset)?.ToList();
            if (points == null || points.Count < 3)
            {
                return null;
            }

            if (!points[0].Equals(points[points.Count - 1]))
            {
                points.Add(points[0]);
            }

            return points;
        }

        /// <summary>
        /// Moves both corners of edge <paramref name="edgeIndex"/> of the closed outline by the
        /// part of the move (dx, dy) across the edge; the closing corner follows the first.
        /// </summary>
        public static List<Point3D> OffsetEdge(IList<Point3D> points, int edgeIndex, double dx, double dy)
        {
            var result = points.Select(item => new Point3D(item.X, item.Y, item.Z)).ToList();
            var start = points[edgeIndex];
            var end = points[edgeIndex + 1];
            var length = Math.Sqrt(Math.Pow(end.X - start.X, 2) + Math.Pow(end.Y - start.Y, 2));
            if (length <= 0)
            {
                return result;
            }

            var nx = -(end.Y - start.Y) / length;
            var ny = (end.X - start.X) / length;
            var offset = dx * nx + dy * ny;
            foreach (var index in new[] { edgeIndex, edgeIndex + 1 })
            {
                result[index] = new Point3D(points[index].X + nx * offset, points[index].Y + ny * offset);
            }

            var last = result.Count - 1;
            if (edgeIndex == 0)
            {
                result[last] = result[0];
            }
            else if (edgeIndex + 1 == last)
            {
                result[0] = result[last];
            }

            return result;
        }
    }
}
