/*
 * Holds one triangular contour cell with three corner vertices, sorts each corner against a band
 * between a lower and an upper level, and finds where a level crosses an edge of the triangle. A
 * caller fills the cell through the two Setup overloads and then calls Classify, which stores the
 * band and packs the three vertex statuses into Case. The edge Interpolate methods then place
 * crossing points; the Top–Right and Top–Left edges can be split at an intermediate point, while
 * Left–Right is always interpolated straight. Setup leaves vertex statuses unchanged, so Classify
 * has to follow it before Case is read. Point3DComparer separately orders 3D points coordinate by
 * coordinate.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace ContourDrawing
{
    [System.Diagnostics.DebuggerDisplay("{Type} - {Top} - {Right} - {Left}")]
    internal struct SplitEdgeContourCell
    {
        /// <summary>
        /// Read-only tag, set once by a constructor and exposed through Type; the debugger display
        /// shows it first.
        /// </summary>
        private readonly string type;
        /// <summary>
        /// SecondaryValue and SecondaryPoint form the intermediate point on the Top–Left edge, used
        /// by InterpolateTopToLeft and InterpolateLeftToTop.
        /// </summary>
        public double SecondaryValue;
        /// <summary>
        /// SecondaryLimit and SecondaryLimitPoint form the intermediate point on the Top–Right
        /// edge, used by InterpolateTopToRight and InterpolateRightToTop.
        /// </summary>
        public double SecondaryLimit;
        public Point SecondaryPoint;
        public Point SecondaryLimitPoint;
        /// <summary>
        /// The vertices are mutable struct fields, so calls such as UpdateStatus on them change the
        /// stored vertex; working on a copy of the cell would leave the original untouched.
        /// </summary>
        public ContourVertex Left;
        public ContourVertex Right;
        public ContourVertex Top;
        /// <summary>
        /// Stays 0 until Classify runs.
        /// </summary>
        public CellCase Case;
        public double LowerLevel;
        public double UpperLevel;

        /// <summary>
        /// Every field is assigned, as a struct constructor must do before C# 11; the vertices get
        /// status Above from the ContourVertex constructor, and the secondary points start empty
        /// until the second Setup overload runs.
        /// </summary>
        public SplitEdgeContourCell(Point pointLeft, Point pointRight, Point pointTop, double leftValue, double rightValue, double topValue, string type)
        {
            this.type = type;

            this.Left = new ContourVertex(pointLeft, leftValue);
            this.Right = new ContourVertex(pointRight, rightValue);
            this.Top = new ContourVertex(pointTop, topValue);

            this.LowerLevel = 0;
            this.UpperLevel = 0;
            this.Case = 0;

            this.SecondaryValue = 0;
            this.SecondaryLimit = 0;
            this.SecondaryPoint = new Point();
            this.SecondaryLimitPoint = new Point();
        }

        /// <summary>
        /// Vertices here are default structs rather than built by the ContourVertex constructor, so
        /// their Status is the enum's zero value, and Setup must supply locations and values before
        /// interpolating.
        /// </summary>
        public SplitEdgeContourCell(string type)
        {
            this.type = type;
            this.Left = new ContourVertex();
            this.Right = new ContourVertex();
            this.Top = new ContourVertex();

            this.LowerLevel = 0;
            this.UpperLevel = 0;
            this.Case = 0;

            this.SecondaryValue = 0;
            this.SecondaryLimit = 0;
            this.SecondaryPoint = new Point();
            this.SecondaryLimitPoint = new Point();
        }

        public string Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// With a null level, this and every other edge method returns the location of the
        /// second-named vertex without interpolating.
        /// </summary>
        public Point InterpolateTopToRight(double? level)
        {
            return Interpolate(this.Top, this.Right, level, this.SecondaryLimit, this.SecondaryLimitPoint);
        }

        public Point InterpolateRightToTop(double? level)
        {
            return Interpolate(this.Right, this.Top, level, this.SecondaryLimit, this.SecondaryLimitPoint);
        }

        public Point InterpolateTopToLeft(double? level)
        {
            return Interpolate(this.Top, this.Left, level, this.SecondaryValue, this.SecondaryPoint);
        }

        public Point InterpolateLeftToTop(double? level)
        {
            return Interpolate(this.Left, this.Top, level, this.SecondaryValue, this.SecondaryPoint);
        }

        /// <summary>
        /// The base edge has no intermediate point, so the crossing is a plain linear interpolation
        /// between Left and Right.
        /// </summary>
        public Point InterpolateRightToLeft(double? level)
        {
            return Interpolate(this.Right, this.Left, level, null, null);
        }

        public Point InterpolateLeftToRight(double? level)
        {
            return Interpolate(this.Left, this.Right, level, null, null);
        }

        public bool IsCase(CellCase cellCase)
        {
            return this.Case == cellCase;
        }

        public void Classify(double lowerLevel, double upperLevel, bool ignoreUpper, bool isBoundaryBand)
        {
            this.LowerLevel = lowerLevel;
            this.UpperLevel = upperLevel;
            this.Left.UpdateStatus(lowerLevel, upperLevel, ignoreUpper, isBoundaryBand);
            this.Top.UpdateStatus(lowerLevel, upperLevel, ignoreUpper, isBoundaryBand);
            this.Right.UpdateStatus(lowerLevel, upperLevel, ignoreUpper, isBoundaryBand);
            // Each status acts as a base-3 digit, with Top weighted 9, Right 3 and Left 1; for
            // status values 0 to 2 this gives 27 distinct cases, e.g. Top 2, Right 0, Left 1 gives
            // 19.
            this.Case = (CellCase)(9 * (int)this.Top.Status + 3 * (int)this.Right.Status + (int)this.Left.Status);
        }

        /// <summary>
        /// Updates the location, value and tolerance flag of each vertex but keeps its old Status,
        /// so Classify must run again afterwards.
        /// </summary>
        public void Setup(Point left, Point right, Point top, double leftValue, double rightValue, double topValue, bool usesTolerance)
        {
            this.Left.Setup(left, leftValue, usesTolerance);
            this.Right.Setup(right, rightValue, usesTolerance);
            this.Top.Setup(top, topValue, usesTolerance);
        }

        public void Setup(Point secondaryPoint, double secondaryValue, Point secondaryLimitPoint, double secondaryLimit)
        {
            this.SecondaryPoint = secondaryPoint;
            this.SecondaryValue = secondaryValue;
            this.SecondaryLimitPoint = secondaryLimitPoint;
            this.SecondaryLimit = secondaryLimit;
        }

        /// <summary>
        /// The ratio is the distance of level from fromValue over the edge's value span. Example:
        /// values 10 to 20 with level 12.5 give ratio 0.25, a point a quarter of the way from
        /// `from`. A ratio of 1 or more returns `to` as is, without rounding.
        /// </summary>
        static Point Interpolate(Point from, Point to, double fromValue, double toValue, double level)
        {
            var ratio = Math.Abs(level - fromValue) / Math.Abs(toValue - fromValue);
            if (ratio >= 1)
                return to;
            var delta = to - from;
            var result = from + delta * ratio;
            // Only interpolated points are rounded; an end point returned above keeps full
            // precision.
            result.X = MeshUtilities.CoordinateRounding.RoundToTenDecimals(result.X);
            result.Y = MeshUtilities.CoordinateRounding.RoundToTenDecimals(result.Y);
            return result;
        }

        static Point Interpolate(Point from, Point to, double fromValue, double toValue, double level, double? midValue, Point? midPoint)
        {
            // A level on the same side of the intermediate value as `to` is placed on the
            // intermediate-to-`to` half, otherwise on the `from`-to-intermediate half. A null
            // midValue or midPoint skips the first branch.
            if (midValue != null && midPoint != null && (level > midValue.Value) == (toValue > midValue.Value))
                return Interpolate(midPoint.Value, to, midValue.Value, toValue, level);
            // Example: from 0, intermediate 5, to 10. Level 7 lies above 5 on the same side as
            // `to`, so the branch above uses the 5–10 half with ratio 0.4; level 3 reaches here
            // and uses the 0–5 half with ratio 0.6.
            if (midPoint != null && midValue != null)
                return Interpolate(from, midPoint.Value, fromValue, midValue.Value, level);
            return Interpolate(from, to, fromValue, toValue, level);
        }

        /// <summary>
        /// A null level means no crossing is computed and the `to` vertex's location is returned.
        /// </summary>
        static Point Interpolate(ContourVertex from, ContourVertex to, double? level, double? midValue, Point? midPoint)
        {
            if (level == null)
                return to.Location;
            return Interpolate(from.Location, to.Location, from.Value, to.Value, level.Value, midValue, midPoint);
        }
    }

    [System.Diagnostics.DebuggerDisplay("L: {Location}, V: {Value}, S: {Status}")]
    internal struct ContourVertex
    {
        public Point Location;
        public double Value;
        public VertexStatus Status;
        /// <summary>
        /// When set, a vertex in a boundary band whose value is within 0.0001 of the upper level
        /// counts as Within rather than Above.
        /// </summary>
        public bool usesTolerance;


        /// <summary>
        /// Starts as Above without tolerance; UpdateStatus sets the real status.
        /// </summary>
        public ContourVertex(Point location, double value)
        {
            this.Location = location;
            this.Value = value;
            this.Status = VertexStatus.Above;
            this.usesTolerance = false;
        }

        public override string ToString()
        {
            return string.Format("L: {0}, V: {1}, S: {2}", this.Location, this.Value, this.Status);
        }

        public void Setup(Point location, double value, bool usesTolerance)
        {
            this.Location = location;
            this.Value = value;
            this.usesTolerance = usesTolerance;
        }

        /// <summary>
        /// Checks run in order and the first match wins. Example with lower 10 and upper 20: value
        /// 20 is Above; 19.99995 in a boundary band with tolerance is Within; 5 is Below, or Within
        /// in a boundary band; 25 with ignoreUpper is Within.
        /// </summary>
        public void UpdateStatus(double lowerLevel, double upperLevel, bool ignoreUpper, bool isBoundaryBand)
        {
            if (isBoundaryBand && this.usesTolerance && (Math.Abs(this.Value - upperLevel) <= 0.0001))
            {
                this.Status = VertexStatus.Within;
                return;
            }
            // If upper is not greater than lower, or ignoreUpper is set, this method never yields
            // Above.
            if (this.Value >= upperLevel && upperLevel > lowerLevel && !ignoreUpper)
            {
                this.Status = VertexStatus.Above;
                return;
            }
            if (this.Value < lowerLevel)
            {
                if (isBoundaryBand)
                {
                    this.Status = VertexStatus.Within;
                    return;
                }
                this.Status = VertexStatus.Below;
                return;
            }
            this.Status = VertexStatus.Within;
        }
    }

    /// <summary>
    /// Orders points by X, then Y, then Z.
    /// </summary>
    internal sealed class Point3DComparer: IComparer<Point3D>
    {

        /// <summary>
        /// A later coordinate is compared only when all earlier ones are equal; double.CompareTo
        /// orders NaN below every number and equal to itself.
        /// </summary>
        public int Compare(Point3D first, Point3D second)
        {
            int result = first.X.CompareTo(second.X);
            result = result != 0 ? result : first.Y.CompareTo(second.Y);
            return result != 0 ? result : first.Z.CompareTo(second.Z);
        }
    }
}
