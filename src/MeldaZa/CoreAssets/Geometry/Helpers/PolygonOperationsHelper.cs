/*
 * Inserts extra points into a polygon after the start point of one of its segments, ordered by
 * distance from that start, and then rebuilds the polygon from the new point list. The segment is
 * looked up by reference first and then by matching endpoints.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    public static class PolygonOperationsHelper
    {
        public static void InsertPointsAlongSegment(PolygonData polygon, SegmentData segment, IList<Point> points)
        {
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Component.Geometry, "{AC5EAF78-2E70-4717-A778-BAE8813BE8EF}");
            ValidationHelper.IsNotNull(segment, nameof(segment), Component.Geometry, "{A0F015BA-D846-4E74-9B89-0B9CF26E0652}");
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{261C117A-D945-4135-AA8B-0353110A651D}");

            // An empty list returns early, and the polygon is not reconstructed.
            if (points.Count <= 0) return;

            var segmentIndex = polygon.Segments.IndexOf(segment);
            if (segmentIndex < 0)
            {
                // This fallback runs when this exact instance is not in the list, and it matches
                // start and end with == in the same direction only. A miss leaves the index
                // negative and throws.
                segment = polygon.Segments.FirstOrDefault(s => s.StartPoint == segment.StartPoint && s.EndPoint == segment.EndPoint);
                segmentIndex = polygon.Segments.IndexOf(segment);
                if (segmentIndex < 0) throw new ArgumentOutOfRangeException(nameof(segment), "{94A7AB22-1D22-425C-9270-407688AF8EE4}", Component.Geometry);
            }

            var polygonPoints = polygon.Points2D.ToList();
            // The segment index doubles as a point index, so segment i is taken to start at
            // Points2D[i].
            var segmentStartPoint = polygonPoints[segmentIndex];

            // Calculate distance between the supporting point of the segment and the additional points
            points.Select(p => new { Distance = GeometryHelper.Distance(p, segmentStartPoint), Point = p}).OrderBy(p => p.Distance).ToList().ForEach(p => polygonPoints.Insert(++segmentIndex, p.Point));
            
            // The step above inserts each point at ++segmentIndex. For start S with points at
            // distances 3 and 1, the list reads S, p1, p3 and then the old segment end before the
            // polygon is rebuilt.
            polygon.Reconstruct(polygonPoints);
        }

    }
}
