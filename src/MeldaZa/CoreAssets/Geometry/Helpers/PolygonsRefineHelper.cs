/*
 * Makes two polygons line up where their bounding boxes overlap. A vertex within lineUpTolerance
 * of a vertex of the other polygon is moved onto it. Vertices of the other polygon lying within
 * distanceTolerance of a segment are inserted into that segment. RefinePolygonPair runs TryRefine
 * in both directions on copied point lists and reconstructs both polygons if either pass changed
 * anything.
 */
using System.Linq;
using System.Collections.Generic;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    public static class PolygonsRefineHelper
    {
        public static bool RefinePolygonPair(PolygonData polygon1, PolygonData polygon2, double distanceTolerance, double lineUpTolerance)
        {
            ValidationHelper.IsNotNull(polygon1, nameof(polygon1), Component.Geometry, "{4AC14474-BF72-4503-B24B-0D55C505DDBE}");
            ValidationHelper.IsNotNull(polygon2, nameof(polygon2), Component.Geometry, "{3D54AC30-5078-4B82-B058-A44687B3CCC7}");

            // This is a cheap bounding-box test. Disjoint boxes leave both polygons untouched and
            // return false.
            if (!OverlappingPolygons(polygon1, polygon2))
                return false;

            var polygon1Points = polygon1.Points2D.ToList();
            var polygon2Points = polygon2.Points2D.ToList();

            var polygon1Modified = TryRefine(polygon1Points, polygon2Points, distanceTolerance, lineUpTolerance);
            // The second pass runs even if the first one made changes, and it sees polygon1Points
            // as already modified.
            if (TryRefine(polygon2Points, polygon1Points, distanceTolerance, lineUpTolerance)) polygon1Modified = true;

            // Despite its name, the flag is true when either pass changed points. Both polygons
            // are then rebuilt.
            if (!polygon1Modified) return false;

            polygon1.Reconstruct(polygon1Points);
            polygon2.Reconstruct(polygon2Points);

            return true;
        }

        private static bool OverlappingPolygons(PolygonData polygon1, PolygonData polygon2)
        {
            var polygon1BoundingBoxData = polygon1.BoundingBoxData;
            var boundingBoxData = polygon2.BoundingBoxData;
            return polygon1BoundingBoxData.Overlaps(boundingBoxData);
        }

        private static bool TryRefine(List<Point> reshapedPolygonPoints, List<Point> polygonPoints, double distanceTolerance, double lineUpTolerance)
        {
            var pointsAdded = false;

            // This snapshot holds the original vertices only. Points snapped or inserted later are
            // not added, so the skip below applies only to points that were vertices from the
            // start.
            var reshapedPolygonPointsHashSet = new HashSet<Point>(reshapedPolygonPoints);

            // Segments are walked from last to first, so inserting after index i never shifts
            // indices still to be visited.
            for (var i = reshapedPolygonPoints.Count - 2; i >= 0; i--)
            {
                var segmentStartPoint = reshapedPolygonPoints[i];
                var segmentEndPoint = reshapedPolygonPoints[i + 1];

                var verticesToAdd = new List<Point>();
                // The last point of polygonPoints is never tested.
                for (var j = 0; j < polygonPoints.Count - 1; j++)
                {
                    var point = polygonPoints[j];
                    if (reshapedPolygonPointsHashSet.Contains(point)) continue;

                    // A nearby vertex replaces the segment start, and later candidates are
                    // compared against the moved start. Index i is also the end of segment i-1,
                    // which is visited next.
                    if (GeometryHelper.Distance(segmentStartPoint, point) < lineUpTolerance)
                    {
                        segmentStartPoint = point;
                        reshapedPolygonPoints[i] = segmentStartPoint;
                        pointsAdded = true;
                    }
                    else if (GeometryHelper.Distance(segmentEndPoint, point) < lineUpTolerance)
                    {
                        segmentEndPoint = point;
                        reshapedPolygonPoints[i + 1] = segmentEndPoint;
                        pointsAdded = true;
                    }
                    else
                    {
                        var distanceFromPoint = SegmentGeometry.Distance(segmentStartPoint, segmentEndPoint, point);

                        // Only a finite distance within distanceTolerance qualifies. A null result
                        // from SegmentGeometry.Distance is skipped.
                        if (distanceFromPoint.HasValue && !double.IsNaN(distanceFromPoint.Value) && !double.IsInfinity(distanceFromPoint.Value) && distanceFromPoint.Value <= distanceTolerance)
                        {
                            verticesToAdd.Add(point);

                            pointsAdded = true;
                        }
                    }
                }
                // Collected points go in right after index i, ordered from the possibly snapped
                // start.
                PushVerticesToPolygon(verticesToAdd, reshapedPolygonPoints, segmentStartPoint, i);
            }
            return pointsAdded;
        }

        private static void PushVerticesToPolygon(List<Point> verticesToAdd, List<Point> newPointsList, Point previousPoint, int previousPointIndex)
        {
            // Sorting by distance from the segment start keeps inserted points in order along the
            // segment. For example, points at distances 4 and 2 are inserted as the 2 point, then
            // the 4 point.
            verticesToAdd = verticesToAdd.Select(p => new {DistanceToA = GeometryHelper.Distance(previousPoint, p), Point = p}).OrderBy(p => p.DistanceToA).Select(p => p.Point).ToList();
            newPointsList.InsertRange(previousPointIndex + 1, verticesToAdd);
        }
    }
}
