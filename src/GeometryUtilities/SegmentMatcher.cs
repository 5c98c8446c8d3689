/*
 * Decides whether two segments join the same pair of points in either direction, and whether any
 * polygon of a shape has a segment matching a given edge in that sense. Point comparison is
 * delegated to PointsConverter.AreEqual.
 */
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace GeometryUtilities
{
    internal static class SegmentMatcher
    {
        public static bool ShapeContainsSegment(ShapeData shape, SegmentData edge)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Component.Geometry, "{8B070582-CB5C-41BC-B08A-13B8A3BAC1EE}");
            ValidationHelper.IsNotNull(edge, nameof(edge), Component.Geometry, "{33BE996C-0687-4BC9-B7AD-DE0737B338DD}");

            // Stops at the first matching segment in any polygon; a shape with no polygons yields
            // false.
            return shape.Polygons.Any(polygon => polygon.Segments.Any(s => AreSegmentsEquivalent(s, edge)));
        }

        public static bool AreSegmentsEquivalent(SegmentData sesegment, SegmentData target)
        {
            // The same reference, including both being null, counts as equivalent before the null
            // check runs.
            if (ReferenceEquals(sesegment, target)) return true;
            if (sesegment == null || target == null) return false;

            if (MeldaZa.CoreAssets.Geometry.Helpers.PointsConverter.AreEqual(sesegment.StartPoint, target.StartPoint) && MeldaZa.CoreAssets.Geometry.Helpers.PointsConverter.AreEqual(sesegment.EndPoint, target.EndPoint))
                return true;
            // Reversed direction also matches, so a segment from A to B is equivalent to one from
            // B to A.
            return MeldaZa.CoreAssets.Geometry.Helpers.PointsConverter.AreEqual(sesegment.StartPoint, target.EndPoint) && MeldaZa.CoreAssets.Geometry.Helpers.PointsConverter.AreEqual(sesegment.EndPoint, target.StartPoint);
        }
    }
}
