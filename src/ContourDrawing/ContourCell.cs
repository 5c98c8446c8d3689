/*
 * Holds one triangle of a contour mesh as three valued vertices (left, right, top) and classifies
 * it against a value band. Setup refreshes the vertex points and values in place. ComputeCase then
 * has each vertex rate itself against the band and folds the three ratings into one CellCase. The
 * Interpolate methods find where a band bound crosses an edge by linear interpolation between the
 * two vertex values of that edge. The case index matches the current values only after ComputeCase
 * has run following the latest Setup.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using System;
using System.Diagnostics;
using MeshUtilities;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace ContourDrawing
{
    /// <summary>
    /// Helper for generating Contour Triangulation types
    /// Makes it easier to see the different combinations of rules for determining
    /// triangle/quad encapsulations for constructing the shader objects and
    /// presenting the final skin of results.
    /// </summary>
    [DebuggerDisplay("{Type} - {Top} - {Right} - {Left}")]
    internal struct ContourCell
    {
        /// <summary>
        /// Label given at construction and exposed through Type; it shows in the debugger display
        /// and takes no part in the geometry.
        /// </summary>
        private readonly string type;
        public ContourVertex left;
        public ContourVertex right;
        public ContourVertex top;
        /// <summary>
        /// Combined band status of the three vertices, written by ComputeCase; it starts as
        /// BelowBelowBelow.
        /// </summary>
        public CellCase caseIndex;

        /// <summary>
        /// Band bounds from the latest ComputeCase call; both start at zero and are not read
        /// elsewhere in this struct.
        /// </summary>
        public double minValue;
        public double maxValue;

        public ContourCell(Point pointLeft, Point pointRight, Point pointTop, double leftValue, double rightValue, double topValue, string type)
        {
            this.type = type;
            left = new ContourVertex(pointLeft, leftValue);
            right = new ContourVertex(pointRight, rightValue);
            top = new ContourVertex(pointTop, topValue);

            minValue = 0;
            maxValue = 0;
            caseIndex = CellCase.BelowBelowBelow;
        }

        /// <summary>
        /// Leaves all three vertices at their default values, so Setup must seed them before any
        /// case or interpolation is computed.
        /// </summary>
        public ContourCell(string type)
        {
            this.type = type;
            left = default(ContourVertex);
            right = default(ContourVertex);
            top = default(ContourVertex);

            minValue = 0;
            maxValue = 0;
            caseIndex = CellCase.BelowBelowBelow;
        }

        public string Type { get => type; }

        /// <summary>
        /// Each Interpolate method names its edge in travel order: the ratio is measured from the
        /// first vertex's value, and the second vertex is returned when the ratio reaches 1 or the
        /// value is null.
        /// </summary>
        public Point InterpolateTopToRight(double? value)
        {
            return GetPoint(top, right, value);
        }

        public Point InterpolateRightToTop(double? value)
        {
            return GetPoint(right, top, value);
        }

        public Point InterpolateTopToLeft(double? value)
        {
            return GetPoint(top, left, value);
        }

        public Point InterpolateLeftToTop(double? value)
        {
            return GetPoint(left, top, value);
        }

        public Point InterpolateRightToLeft(double? value)
        {
            return GetPoint(right, left, value);
        }

        public Point InterpolateLeftToRight(double? value)
        {
            return GetPoint(left, right, value);
        }

        public bool HasCase(CellCase cellCase)
        {
            return caseIndex == cellCase;
        }

        public void ComputeCase(double minValue, double maxValue, bool isMaxAndMinSame, bool isInitial)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;

            left.UpdateStatus(minValue, maxValue, isMaxAndMinSame, isInitial);
            top.UpdateStatus(minValue, maxValue, isMaxAndMinSame, isInitial);
            right.UpdateStatus(minValue, maxValue, isMaxAndMinSame, isInitial);

            // Weights top by 9, right by 3 and left by 1, so with statuses in 0 to 2 each
            // combination gets its own index; for example top 1, right 0 and left 2 give 9 + 0 + 2
            // = 11.
            caseIndex =
            (CellCase)((9 * (int)top.Status) +
                       (3 * (int)right.Status) +
                       ((int)left.Status));
        }

        /// <summary>
        /// Reseeds the three vertices in place without touching caseIndex, so ComputeCase has to
        /// run again before HasCase reflects the new values.
        /// </summary>
        public void Setup(Point pointLeft, Point pointRight, Point pointTop, double leftValue, double rightValue,
            double topValue, bool isMaxAndMinSame)
        {
            left.Setup(pointLeft, leftValue, isMaxAndMinSame);
            right.Setup(pointRight, rightValue, isMaxAndMinSame);
            top.Setup(pointTop, topValue, isMaxAndMinSame);
        }

        private Point GetPoint(Point point1, Point point2, double value1, double value2, double value)
        {
            // t is the fraction of the way from value1 to value2 at which value lies; for value1
            // 2, value2 6 and value 3 it is 1 / 4 = 0.25, a quarter of the way from point1 to
            // point2. The absolute values give the same result whichever end is larger.
            double t = Math.Abs(value - value1) / Math.Abs(value2 - value1);

            // Clamps at the far end; this also covers equal end values with a different target
            // value, where the division gives infinity.
            if (t >= 1.0)
            {
                return point2;
            }

            var diff = point2 - point1;

            var point = point1 + (diff * t);

            // Crossings that agree to ten decimals therefore end up with equal coordinates.
            point.X = CoordinateRounding.RoundToTenDecimals(point.X);
            point.Y = CoordinateRounding.RoundToTenDecimals(point.Y);

            return point;
        }
        /// <summary>
        /// Unpacks the two vertices into locations and values for the point-based overload.
        /// </summary>
        Point GetPoint(ContourVertex point1, ContourVertex point2, double? value)
        {
            // this should never be the case at this point - but it is impossible to be 100% sure it never happens.
            if (!value.HasValue)
            {
                return point2.Location;
            }
            else
            {
                return GetPoint(point1.Location, point2.Location, point1.Value, point2.Value, value.Value);
            }
        }

    }
}
