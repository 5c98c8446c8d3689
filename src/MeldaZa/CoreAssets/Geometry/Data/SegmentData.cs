/*
 * Represents a 2D line segment between two points and answers geometric questions about it:
 * orientation, shared or matching endpoints, midpoint and bounding-box overlap. Orientation checks
 * go through a line equation that is built from the endpoints on first use and then cached.
 * Translate returns a new segment and leaves this one unchanged.
 */
using System;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Geometry.Misc;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    [System.Diagnostics.DebuggerDisplay("{StartPoint} -> {EndPoint}")]
    public class SegmentData
    {
        /// <summary>
        /// Built lazily by Equation. The endpoints have private setters and are only assigned in
        /// constructors, so the cached equation cannot go stale.
        /// </summary>
        private GeneralLineEquation equation;

        public SegmentData(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public SegmentData(Point3D startPoint, Point3D endPoint) : this(
            PointsConverter.ToPoint2D(startPoint), PointsConverter.ToPoint2D(endPoint))
        {
        }

        /// <summary>
        /// Copies only the endpoints; the copy builds its own equation when it first needs one.
        /// </summary>
        public SegmentData(SegmentData segmentData)
        {
            ValidationHelper.IsNotNull(segmentData, nameof(segmentData), Component.Geometry,
                "{7E9C8929-D63A-47E5-BE4D-6CAA190ED09E}");

            StartPoint = segmentData.StartPoint;
            EndPoint = segmentData.EndPoint;
        }

        private GeneralLineEquation Equation
        {
            get
            {
                if (equation == null)
                    equation = new GeneralLineEquation(StartPoint, EndPoint);

                return equation;
            }
        }

        public Point StartPoint { get; private set; }

        public Point EndPoint { get; private set; }

        public bool IsVertical()
        {
            return Equation.IsParallelTo(GeneralLineEquation.YAxis, false);
        }

        public bool IsHorizontal()
        {
            return Equation.IsParallelTo(GeneralLineEquation.XAxis, false);
        }

        /// <summary>
        /// Uses PointsConverter.AreEqual for both comparisons, so the segment's direction does not
        /// matter.
        /// </summary>
        public bool HasEndpoint(Point point)
        {
            return
                PointsConverter.AreEqual(StartPoint, point) ||
                PointsConverter.AreEqual(EndPoint, point);
        }

        /// <summary>
        /// Checks the pairs in a fixed order: start/start, start/end, end/end, end/start. Example:
        /// this (0,0)-&gt;(1,1) and the other (1,1)-&gt;(2,2) fail the first three checks and match
        /// on end/start, so the result is (1,1). If both segments share both endpoints, StartPoint
        /// is returned. Null means there is no shared endpoint.
        /// </summary>
        public Point? GetSharedEndpoint(SegmentData segment)
        {
            ValidationHelper.IsNotNull(segment, nameof(segment), Component.Geometry,
                "{1CC207BE-5AE5-42D4-AA83-2EB43C953B35}");

            if (StartPoint == segment.StartPoint)
                return StartPoint;

            if (StartPoint == segment.EndPoint)
                return StartPoint;

            if (EndPoint == segment.EndPoint)
                return EndPoint;

            if (EndPoint == segment.StartPoint)
                return EndPoint;

            return null;
        }

        public Point CalculateCenter()
        {
            return SegmentGeometry.GetMidpoint(this);
        }

        /// <summary>
        /// The inequalities are strict, so boxes that only touch do not count as overlapping.
        /// Example: (0,0)-(1,1) against (1,1)-(2,2) fails maxx1 &gt; minx2 (1 &gt; 1), so the
        /// result is false. Two vertical segments on the same x also return false, because each box
        /// has zero width.
        /// </summary>
        public bool OverlapsBoundingBox(SegmentData segment)
        {
            var minx1 = Math.Min(StartPoint.X, EndPoint.X);
            var maxx1 = Math.Max(StartPoint.X, EndPoint.X);
            var miny1 = Math.Min(StartPoint.Y, EndPoint.Y);
            var maxy1 = Math.Max(StartPoint.Y, EndPoint.Y);

            var minx2 = Math.Min(segment.StartPoint.X, segment.EndPoint.X);
            var maxx2 = Math.Max(segment.StartPoint.X, segment.EndPoint.X);
            var miny2 = Math.Min(segment.StartPoint.Y, segment.EndPoint.Y);
            var maxy2 = Math.Max(segment.StartPoint.Y, segment.EndPoint.Y);

            return minx1 < maxx2 && maxx1 > minx2 && maxy1 > miny2 && miny1 < maxy2;
        }

        /// <summary>
        /// The offset points go through the Point3D constructor, which converts them back to 2D
        /// with PointsConverter.ToPoint2D.
        /// </summary>
        public SegmentData Translate(double dx, double dy, double dz = 0)
        {
            var start = new Point3D(StartPoint.X, StartPoint.Y);
            start.Offset(dx, dy, dz);

            var end = new Point3D(EndPoint.X, EndPoint.Y);
            end.Offset(dx, dy, dz);

            return new SegmentData(start, end);
        }
    }
}
