/*
 * Finds the snapping points of a set of grid lines by intersecting every pair of lines. Each
 * intersection is rounded to Tolerance.FineDigits, so nearly equal points found by different pairs
 * fall on one dictionary key. Each point collects the origin info of both lines of every pair that
 * meets there. IsGridLineInWorkspace separately checks that a grid line has length and that its
 * location and both endpoints lie inside the workspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace GeometryUtilities
{
    internal static class SnappingCalculator
    {
        public static Point? IntersectRounded(SegmentData firstGridLineData, SegmentData secondGridLineData)
        {
            ValidationHelper.IsNotNull(firstGridLineData, "firstGridLineData", Component.Geometry, "{EC87E109-DB1A-4266-83F0-30C929E4E1D0}");
            ValidationHelper.IsNotNull(secondGridLineData, "secondGridLineData", Component.Geometry, "{8A46AA92-31C2-4952-B538-A633E178F858}");
            var intersectionPoint = SegmentGeometry.Intersection(firstGridLineData, secondGridLineData, true);
            if (intersectionPoint != null)
            {
                // Rounding makes points from different pairs compare equal as dictionary keys.
                return new Point { X = Math.Round(intersectionPoint.Value.X, Tolerance.FineDigits), Y = Math.Round(intersectionPoint.Value.Y, Tolerance.FineDigits) };
            }
            return null;
        }

        public static IList<SnappingPointData> FindSnappingPoints(IEnumerable<SnappingSegmentData> gridLineDefinitions)
        {
            ValidationHelper.IsNotNull(gridLineDefinitions, "gridLineDefinitions", Component.Geometry, "{D7B1AD05-DBCE-4703-BA06-E0C1835D453D}");
            // The input is materialized once so it can be indexed and read repeatedly.
            var items = gridLineDefinitions as IList<SnappingSegmentData> ?? gridLineDefinitions.ToList();

            var workingSet = new Dictionary<Point, SnappingPointData>();
            for (var i = 0; i < items.Count; i++)
            {
                var first = items[i];
                // Starting at i + 1 tests each unordered pair once and never pairs a line with
                // itself.
                for (var j = (i + 1); j < items.Count; j++)
                {
                    var second = items[j];
                    var intersectionPoint = IntersectRounded(first, second);
                    if (intersectionPoint != null)
                    {
                        var point = intersectionPoint.Value;
                        SnappingPointData spd;
                        if (!workingSet.TryGetValue(point, out spd))
                        {
                            // A point's data origin comes from the first line of the first pair
                            // that produced it.
                            spd = new SnappingPointData(point, first.SnapDataOrigin);
                            workingSet.Add(point, spd);
                        }
                        spd.AddOrigin(first.SnapOriginInfo);
                        spd.AddOrigin(second.SnapOriginInfo);
                    }
                }
            }
            return workingSet.Values.ToList();
        }

        public static bool IsGridLineInWorkspace(GridLineData gridLine, BoundingBoxDataLight workspaceSize)
        {
            ValidationHelper.IsNotNull(gridLine, "gridLine", Component.Geometry, "{8C3D029E-33B0-4674-A692-4F59821AF316}");
            ValidationHelper.IsNotNull(workspaceSize, "workspaceSize", Component.Geometry, "{C3E976A8-9455-4677-9F81-041912DAB784}");
            var p1 = new Point(gridLine.Location.X, gridLine.Location.Y);
            var p2 = gridLine.LineSegment.StartPoint;
            var p3 = gridLine.LineSegment.EndPoint;
            // A zero-length segment fails first, before any workspace check.
            return !PointsConverter.AreEqual(p3, p2)
                && GeometryHelper.IsPointInsideWorkspace(workspaceSize, p1)
                && GeometryHelper.IsPointInsideWorkspace(workspaceSize, p3)
                && GeometryHelper.IsPointInsideWorkspace(workspaceSize, p2);
        }
    }
}
