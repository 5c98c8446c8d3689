using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ClipperLib;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    /// <summary>
    /// Provides methods for converting <see cref="Point"/> and <see cref="Point3D"/> into other formats.
    /// </summary>
    public static class PointsConverter
    {
        /// <summary>
        /// The scale factor used to convert between decimal and integer coordinates.
        /// </summary>
        public static readonly double ScaleFactor;

        /// <summary>
        /// The smallest difference for which two coordinates are considered different.
        /// </summary>
        public static readonly double InverseScaleFactor;

        /// <summary>
        /// The number of digits in fractional part used for rounding and scaling.
        /// </summary>
        public static readonly int DecimalPlaces;

        /// <summary>
        /// Initializes static members of the <see cref="PointsConverter"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Because it is cleaner.")]
        static PointsConverter()
        {
            // All scaling, rounding and IsNear comparisons follow the shared fine tolerance
            // digits, so changing that value changes every one of them together. With 4 digits,
            // ScaleFactor is 10000 and InverseScaleFactor is 0.0001.
            DecimalPlaces = GeometryUtilities.Tolerance.FineDigits;
            ScaleFactor = Math.Pow(10, DecimalPlaces);
            InverseScaleFactor = 1.0 / ScaleFactor;
        }

        /// <summary>
        /// Returns the points from "points1", that are in "points2".
        /// </summary>
        /// <param name="points1">The points1 to be compared.</param>
        /// <param name="points2">The points2 to be compared.</param>
        /// <returns>If none is in, returns empty <see cref="List{Point}"/>.</returns>
        /// <exception cref="ArgumentException">Will be thrown if "points1" is null.</exception>
        public static List<Point> IntersectingPoints(IEnumerable<Point> points1, IEnumerable<Point> points2)
        {
            ValidationHelper.IsNotNull(points1, nameof(points1), Component.Geometry, "{57241A02-ED68-4B06-B52F-5AAC4F9DC591}");
            ValidationHelper.IsNotNull(points2, nameof(points2), Component.Geometry, "{95B5E9AB-B600-43B6-8AAD-82D0181774CE}");

            // points2 is enumerated again for each element of points1, so the cost is the product
            // of both counts, and a lazy points2 is evaluated that many times. Duplicates in
            // points1 are kept.
            return points1.Where(p => points2.Any(p2 => AreEqual(p, p2))).ToList();
        }

        /// <summary>
        /// Removes points from "points1" which are also in "points2".
        /// </summary>
        /// <param name="points1">The points1 to be compared.</param>
        /// <param name="points2">The points2 to be compared.</param>
        /// <returns>If none is in, it returns collection of all points.</returns>
        /// <exception cref="ArgumentException">Will be thrown if <paramref name="points1" /> is null.</exception>
        public static IEnumerable<Point> ExceptPoints(this IEnumerable<Point> points1, IEnumerable<Point> points2)
        {
            ValidationHelper.IsNotNull(points1, nameof(points1), Component.Geometry, "{8892A0E3-5DC2-413A-A5AD-2EE1708974DF}");
            ValidationHelper.IsNotNull(points2, nameof(points2), Component.Geometry, "{F813D3FD-9A47-4AAA-B2BA-7A8B0E6486A8}");

            // The result is deferred. Both sequences are read only when it is enumerated, and
            // points2 is read again for each element of points1, so changes made to either one
            // before enumeration show up in the result.
            return points1.Where(p => !points2.Any(p2 => AreEqual(p, p2)));
        }

        /// <summary>
        /// Returns boolean value if any point from "points1" is also in "points2".
        /// </summary>
        /// <param name="points1">The points1 to be compared.</param>
        /// <param name="points2">The points2 to be compared.</param>
        /// <returns><see langword="true" /> if any point from "points1" is also in "points2".</returns>
        /// <exception cref="ArgumentException">Will be thrown if "points1" is null.</exception>
        public static bool ContainsAnyPoint(IEnumerable<Point> points1, IEnumerable<Point> points2)
        {
            ValidationHelper.IsNotNull(points1, nameof(points1), Component.Geometry, "{5F022D00-0A0C-40A3-A331-C7454FDCA959}");
            ValidationHelper.IsNotNull(points2, nameof(points2), Component.Geometry, "{532C983A-4352-4672-A093-612119143AF6}");

            // Stops at the first match. Returns false when either sequence is empty.
            return points1.Any(p => points2.Any(p2 => AreEqual(p, p2)));
        }

        /// <summary>
        /// Returns distinct points from "points1" which are also in "points2".
        /// </summary>
        /// <param name="points1">The points1 to be compared.</param>
        /// <param name="points2">The points2 to be compared.</param>
        /// <returns>The intersection points.</returns>
        /// <exception cref="ArgumentException">Will be thrown if "points1" is null.</exception>
        public static List<Point> IntersectDistinctPoints(IEnumerable<Point> points1, IEnumerable<Point> points2)
        {
            ValidationHelper.IsNotNull(points1, nameof(points1), Component.Geometry, "{43135AD6-31C0-4F52-BDD9-025FD7EB7CA3}");
            ValidationHelper.IsNotNull(points2, nameof(points2), Component.Geometry, "{160FAD90-DF0A-4065-A8B0-0FBBE21E074D}");

            // Distinct uses the default equality of Point, not the tolerance in AreEqual. Points
            // that differ by less than the tolerance therefore remain as separate entries.
            return points1.Where(p => points2.Any(p2 => AreEqual(p, p2))).Distinct().ToList();
        }

        /// <summary>
        /// Compares the number "a" with "b" and checking if the difference
        /// between them is not enough to consider the numbers different.
        /// </summary>
        /// <param name="a">First double to compare with.</param>
        /// <param name="b">Second double to compare with.</param>
        /// <returns><see langword="true" /> if numbers are equal.</returns>
        public static bool IsNear(double a, double b)
        {
            // The comparison is strict, so a difference exactly equal to InverseScaleFactor counts
            // as different. With 4 decimal places, 1.00005 and 1.0001 are near, but 1.0 and 1.0001
            // are not. Being near is not transitive: a is near b and b near c does not make a near
            // c.
            return Math.Abs(a - b) < InverseScaleFactor;
        }

        /// <summary>
        /// Compares the number "a" with "b" and checking if the difference
        /// between them is not enough to consider the numbers different.
        /// </summary>
        /// <param name="a">First double to compare with.</param>
        /// <param name="b">Second double to compare with.</param>
        /// <param name="tolerance">Tolerance for comparison.</param>
        /// <returns><see langword="true" /> if numbers are equal.</returns>
        public static bool IsNear(double a, double b, double tolerance)
        {
            // The comparison is strict as well, so a tolerance of zero or less never reports two
            // values as near, not even equal ones.
            return Math.Abs(a - b) < tolerance;
        }

        /// <summary>
        /// Compares the two Point classes to see if they are equal.
        /// Returns True if the points are equal.
        /// </summary>
        /// <param name="a">First point to compare with.</param>
        /// <param name="b">Second point to compare with.</param>
        /// <param name="tolerance">Tolerance for comparison.</param>
        /// <returns><see langword="true" /> if points are equal.</returns>
        public static bool AreEqual(this Point a, Point b, double tolerance)
        {
            return (IsNear(a.X, b.X, tolerance)) && (IsNear(a.Y, b.Y, tolerance));
        }

        /// <summary>
        /// Compares the two Point classes to see if they are equal.
        /// Returns True if the points are equal.
        /// </summary>
        /// <param name="a">First point to compare with.</param>
        /// <param name="b">Second point to compare with.</param>
        /// <returns><see langword="true" /> if points are equal.</returns>
        public static bool AreEqual(this Point a, Point b)
        {
            return (IsNear(a.X, b.X)) && (IsNear(a.Y, b.Y));
        }

        /// <summary>
        /// Compares the two <see cref="Point3D"/> instances to see if they are equal.
        /// Returns True if the points are equal.
        /// </summary>
        /// <param name="a">First point to compare with.</param>
        /// <param name="b">Second point to compare with.</param>
        /// <returns><see langword="true" /> if points are equal.</returns>
        public static bool AreIdentical(Point3D a, Point3D b)
        {
            // This uses the Point3D equality operator, not the tolerance used by AreEqual, so
            // points differing by less than InverseScaleFactor can still be reported as not
            // identical.
            return a == b;
        }

        /// <summary>
        /// Compares the two Point3D classes to see if they are equal.
        /// Returns True if the points are equal.
        /// </summary>
        /// <param name="a">First point to compare with.</param>
        /// <param name="b">Second point to compare with.</param>
        /// <returns><see langword="true" /> if points are equal.</returns>
        public static bool AreEqual(this Point3D a, Point3D b)
        {
            return (IsNear(a.X, b.X) && (IsNear(a.Y, b.Y)) && (IsNear(a.Z, b.Z)));
        }

        /// <summary>
        /// Compares the two Point3D classes to see if they are equal.
        /// Returns True if the points are equal.
        /// </summary>
        /// <param name="a">First point to compare with.</param>
        /// <param name="b">Second point to compare with.</param>
        /// <param name="tolerance">Tolerance for comparison.</param>
        /// <returns><see langword="true" /> if points are equal.</returns>
        public static bool AreEqual(this Point3D a, Point3D b, double tolerance)
        {
            return (IsNear(a.X, b.X, tolerance) && (IsNear(a.Y, b.Y, tolerance)) && (IsNear(a.Z, b.Z, tolerance)));
        }

        /// <summary>
        /// Rounds the number to the specified number of
        /// decimal values.
        /// </summary>
        /// <param name="x">Variable x.</param>
        /// <returns>Rounded number.</returns>
        public static double Round(double x)
        {
            // Math.Round with no mode given rounds a midpoint to even, so 0.00005 at 4 places
            // gives 0.0 and 0.00015 gives 0.0002. Because binary doubles are inexact, some values
            // that look like midpoints are not exact midpoints.
            return Math.Round(x, DecimalPlaces);
        }

        /// <summary>
        /// Rounds the values of Point3D to the specified number of
        /// decimal values.
        /// </summary>
        /// <param name="p">Point3D for rounding.</param>
        /// <returns>Rounded Point3D.</returns>
        public static Point3D Round(Point3D p)
        {
            return new Point3D(Round(p.X), Round(p.Y), Round(p.Z));
        }

        /// <summary>
        /// Rounds the values of Point to the specified number of
        /// decimal values.
        /// </summary>
        /// <param name="point">The point for rounding.</param>
        /// <returns>Rounded <see cref="Point"/>.</returns>
        public static Point Round(Point point)
        {
            return new Point(Round(point.X), Round(point.Y));
        }

        /// <summary>
        /// Rounds the values of Point to the specified number of
        /// decimal values.
        /// </summary>
        /// <param name="point">The point for rounding.</param>
        /// <param name="digitsInPrecision">How manny digits there has to be after precision.</param>
        /// <returns>Rounded <see cref="Point"/>.</returns>
        public static Point Round(Point point, int digitsInPrecision)
        {
            // digitsInPrecision must be from 0 to 15, the range Math.Round accepts.
            return new Point(Math.Round(point.X, digitsInPrecision), Math.Round(point.Y, digitsInPrecision));
        }

        /// <summary>
        /// Compares the two <see cref="Point" /> to see if they are equal.
        /// Returns <see langword="true" /> if the points are equal.
        /// </summary>
        /// <param name="a">First point to compare with.</param>
        /// <param name="b">Second point to compare with.</param>
        /// <returns><see langword="true" /> if <see cref="Point" />s are equal.</returns>
        public static bool AreEqual(Point a, Point3D b)
        {
            // Z of the 3D point is ignored, so this compares only the plan position.
            return (IsNear(a.X, b.X)) && (IsNear(a.Y, b.Y));
        }

        /// <summary>
        /// Converts the Point3d to Point (2D).
        /// </summary>
        /// <param name="points3D">Point3D class to convert.</param>
        /// <returns>The Point (2D).</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DXZ", Justification = "Reviewed. OK.")]
        public static List<Point> ToPoints2D(IReadOnlyCollection<Point3D> points3D)
        {
            ValidationHelper.IsNotNull(points3D, nameof(points3D), Component.Geometry, "{8CAB657D-0B81-44E9-8E75-A08B9BD32A68}");

            // The extra slot in the capacity leaves room for one more point, such as a closing
            // point, without the list having to grow.
            var points = new List<Point>(points3D.Count + 1);
            foreach (var p in points3D)
            {
                points.Add(new Point(p.X, p.Y));
            }

            return points;
        }

        /// <summary>
        /// Converts the Point3d to Point (2D).
        /// </summary>
        /// <param name="points3D">Point3D class to convert.</param>
        /// <returns>The Point (2D).</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DXZ", Justification = "Reviewed. OK.")]
        public static List<Point> ToPoints2D(IList<Point3D> points3D)
        {
            ValidationHelper.IsNotNull(points3D, nameof(points3D), Component.Geometry, "{8CAB657D-0B81-44E9-8E75-A08B9BD32A68}");

            var points = new List<Point>(points3D.Count + 1);
            foreach (var p in points3D)
            {
                points.Add(new Point(p.X, p.Y));
            }

            return points;
        }

        /// <summary>
        /// Converts the Point3d to Point (2D).
        /// </summary>
        /// <param name="points3D">Point3D class to convert.</param>
        /// <returns>The Point (2D).</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DXZ", Justification = "Reviewed. OK.")]
        public static List<Point> ToPoints2D(List<Point3D> points3D)
        {
            ValidationHelper.IsNotNull(points3D, nameof(points3D), Component.Geometry, "{8CAB657D-0B81-44E9-8E75-A08B9BD32A68}");

            var points = new List<Point>(points3D.Count + 1);
            foreach (var p in points3D)
            {
                points.Add(new Point(p.X, p.Y));
            }

            return points;
        }

        /// <summary>
        /// Converts the Point3d to Point (2D).
        /// </summary>
        /// <param name="point3D">Point3D class to convert.</param>
        /// <returns>The Point (2D).</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DXZ", Justification = "Reviewed. OK.")]
        public static Point ToPoint2D(this Point3D point3D)
        {
            return new Point(point3D.X, point3D.Y);
        }

        /// <summary>
        /// Conversion from Point to Point3D (Z = 0).
        /// </summary>
        /// <param name="point2D">Point struct to convert.</param>
        /// <returns>Instance of <see cref="Point3D"/> with zero Z.</returns>
        public static Point3D ToPoint3D(this Point point2D)
        {
            return new Point3D(point2D.X, point2D.Y, 0.0);
        }

        /// <summary>
        /// Conversion from Point to Point3D (new Z).
        /// </summary>
        /// <param name="point2D">Point struct to convert.</param>
        /// <param name="z">The new Z value.</param>
        /// <returns>Instance of <see cref="Point3D"/> with the new Z.</returns>
        public static Point3D ToPoint3D(this Point point2D, double z)
        {
            return new Point3D(point2D.X, point2D.Y, z);
        }

        /// <summary>
        /// Converts Point class to Point3D class; collection to collection.
        /// </summary>
        /// <param name="points">Collection of Point classes to convert.</param>
        /// <param name="z">Points value of Z.</param>
        /// <returns>Collection of Point3D.</returns>
        public static List<Point3D> ToPoints3D(IEnumerable<Point> points, double z)
        {
            // There is no null check here, unlike the other conversions, so a null argument fails
            // in Select instead of in the validation helper.
            return points.Select(p => ToPoint3D(p, z)).ToList();
        }

        /// <summary>
        /// Converts the Point to Point3d.
        /// </summary>
        /// <param name="points2D">Point class to convert.</param>
        /// <returns>The Point3d.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DXZ", Justification = "Reviewed. OK.")]
        public static List<Point3D> ToPoints3D(IEnumerable<Point> points2D)
        {
            ValidationHelper.IsNotNull(points2D, nameof(points2D), Component.Geometry, "{0B2E3995-0E67-4A97-ADC4-EC79366E41FA}");

            var points = new List<Point3D>();
            foreach (var p in points2D)
            {
                points.Add(new Point3D(p.X, p.Y, 0));
            }

            return points;
        }

        /// <summary>
        /// Converts the collection of points.
        /// </summary> 
        /// <param name="points">The points to be converted.</param>
        /// <returns>The converted points.</returns>
        internal static List<IntPoint> FromIntPoints(IReadOnlyCollection<Point> points)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{95B92B1D-B986-4353-BE55-ED0C14D159AD}");

            var clipperIntPoints = new List<IntPoint>(points.Count);
            foreach (var p in points)
            {
                // Both coordinates go through the same rounding scaling, so a coordinate smaller
                // in magnitude than half of InverseScaleFactor becomes 0.
                clipperIntPoints.Add(new IntPoint(Convert(p.X), Convert(p.Y)));
            }

            return clipperIntPoints;
        }

        /// <summary>
        /// Converts the collection of clipper int points.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <returns>The converted points.</returns>
        internal static List<Point> FromIntPoints(IReadOnlyCollection<IntPoint> points)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{763D694A-4117-48FB-A675-88C39A213EEA}");

            var points2D = new List<Point>(points.Count);
            foreach (var p in points)
            {
                points2D.Add(new Point(Convert(p.X), Convert(p.Y)));
            }

            return points2D;
        }

        /// <summary>
        /// Converts points from Point3D to IntPoint.
        /// </summary>
        /// <param name="points3D">The Point3D to convert.</param>
        /// <returns>The converted IntPoints.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Temporary.")]
        internal static List<IntPoint> Convert(IEnumerable<Point3D> points3D)
        {
            ValidationHelper.IsNotNull(points3D, nameof(points3D), Component.Geometry, "{9C0A1E77-3EA7-499C-9110-E7A4D9539CCA}");

            var intPoints = new List<IntPoint>();
            foreach (var p in points3D)
            {
                // Z is discarded, so points that differ only in height map to the same IntPoint.
                intPoints.Add(new IntPoint(Convert(p.X), Convert(p.Y)));
            }

            return intPoints;
        }

        /// <summary>
        /// Converts the points from IntPoints to Point3D.
        /// </summary>
        /// <param name="intPoints">The IntPoints.</param>
        /// <returns>The converted Point3D.</returns>
        internal static List<Point3D> Convert(IEnumerable<IntPoint> intPoints)
        {
            ValidationHelper.IsNotNull(intPoints, nameof(intPoints), Component.Geometry, "{CEFBC1FA-CF5D-427C-9D29-6FD638382647}");

            var points3D = new List<Point3D>();
            foreach (var p in intPoints)
            {
                // Z is always 0 here, because the integer points carry only X and Y.
                points3D.Add(new Point3D(Convert(p.X), Convert(p.Y), 0.0));
            }

            return points3D;
        }

        /// <summary>
        /// Converts double number to int64.
        /// </summary>
        /// <param name="value">Value to be converted.</param>
        /// <returns>The converted value.</returns>
        public static long Convert(double value)
        {
            // The scaled value is rounded to the nearest integer before the cast. With 4 decimal
            // places, 1.23456 scales to 12345.6 and becomes 12346, and -1.23456 becomes -12346.
            // Values too large for a long do not give a reliable result, so inputs must stay well
            // inside long range divided by ScaleFactor.
            return (long)Math.Round(value * ScaleFactor);
        }

        /// <summary>
        /// Converts number in int 64 to double.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Double converted number.</returns>
        public static double Convert(long value)
        {
            // Reverses the scaling, but digits dropped by the rounding in Convert(double)
            // are lost. With 4 decimal places, 12346 gives 1.2346, so 1.23456 comes back as
            // 1.2346.
            return value / ScaleFactor;
        }

        /// <summary>
        /// Removes last point if it is same as first.
        /// </summary>
        /// <param name="points">Collection of points.</param>
        /// <returns>Collection of points with removed last point if it is same as first.</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static List<Point> RemoveClosingDuplicate(List<Point> points)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{9EAD6E1D-105A-4040-B4B0-12A034C0E610}");

            // Remove last point if the first == last.
            if (points.Count > 1 && points.First() == points.Last())
            {
                points.RemoveAt(points.Count - 1);
            }

            return points;
        }

        /// <summary>
        /// Returns the <see cref="Point3D"/> with changed Z value.
        /// </summary>
        /// <param name="point">The <see cref="Point3D"/> to change.</param>
        /// <param name="offsetZ">The new Z (aka Z += <paramref name="offsetZ"/>).</param>
        /// <returns>The <see cref="Point3D"/> with changed Z.</returns>
        public static Point3D OffsetZ(Point3D point, double offsetZ)
        {
            return new Point3D(point.X, point.Y, point.Z + offsetZ);
        }

        /// <summary>
        /// Returns list of Point3Ds from collection of the ones, with changed Z (+=).
        /// </summary>
        /// <param name="points">The Point3D collection to change.</param>
        /// <param name="offsetZ">The new Z (aka Z += <paramref name="offsetZ"/>).</param>
        /// <returns>List of changed Point3D.</returns>
        public static List<Point3D> OffsetZ(IEnumerable<Point3D> points, double offsetZ)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{4BE3437F-77F8-4BF3-AD5C-0EC39B19E0EF}");

            // The result is a new list, and the input sequence is only read.
            return points.Select(p => OffsetZ(p, offsetZ)).ToList();
        }

        /// <summary>
        /// Returns the <see cref="Point3D"/> with changed Z value.
        /// </summary>
        /// <param name="point">The <see cref="Point3D"/> to change.</param>
        /// <param name="newZ">The new Z.</param>
        /// <returns>The <see cref="Point3D"/> with changed Z.</returns>
        public static Point3D SetZ(this Point3D point, double newZ)
        {
            return new Point3D(point.X, point.Y, newZ);
        }

        /// <summary>
        /// Returns list of Point3Ds from collection of the ones, with changed Z.
        /// </summary>
        /// <param name="points">The Point3D collection to change.</param>
        /// <param name="newZ">The new Z.</param>
        /// <returns>List of changed Point3D.</returns>
        public static List<Point3D> SetZ(this IEnumerable<Point3D> points, double newZ)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{02BE4588-125D-4168-A087-2AC7C179BD10}");

            // Every point gets the same Z, and X and Y are kept as they are.
            return points.Select(p => SetZ(p, newZ)).ToList();
        }

        /// <summary>
        /// Removes points from List if similar point is found before.
        /// </summary>
        /// <param name="points">The points to be checked for duplicates.</param>
        /// <param name="tolerance">Preferred distance for duplicates removal.</param>
        public static void RemoveConsecutiveDuplicates(IList<Point> points, double tolerance = 0.00001)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{FABC4418-CB9C-4BAD-9F48-1C9440714BAF}");

            // Walking backwards keeps the indices below i valid after RemoveAt. A run of
            // near-equal points collapses to its first point, because each point is compared with
            // its current predecessor, not with the one it replaced. An empty or one-point list is
            // left unchanged.
            for (var i = points.Count - 1; i > 0; i--)
            {
                // The tolerance is applied to each axis separately, so the points are compared
                // within a square, not a circle of that radius.
                var current = points[i];
                if (AreEqual(points[i - 1], current, tolerance))
                {
                    points.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes points from List if similar point is found before.
        /// </summary>
        /// <param name="points">The points to be checked for duplicates.</param>
        /// <param name="tolerance">Preferred distance for duplicates removal.</param>
        public static void RemoveConsecutiveDuplicates(this IList<Point3D> points, double tolerance = 0.00001)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{FABC4418-CB9C-4BAD-9F48-1C9440714BAF}");

            // Repeats the whole backward pass until one pass removes nothing. In a single backward
            // pass each point is already compared with its current predecessor, so the second pass
            // normally only confirms that nothing is left. The list is changed in place, and an
            // empty or one-point list exits after one pass.
            var found = true;
            while (found)
            {
                found = false;
                for (var i = points.Count - 1; i > 0; i--)
                {
                    var current = points[i];
                    if (AreEqual(points[i - 1], current, tolerance))
                    {
                        points.RemoveAt(i);
                        found = true;
                    }
                }
            }
        }

        /// <summary>
        /// Joins the specified points to <see cref="string"/>.
        /// </summary>
        /// <param name="points">The <see cref="IntPoint"/>s to be joined.</param>
        /// <returns>The joined <see cref="string"/>.</returns>
        internal static string FormatIntPoints(this IList<IntPoint> points)
        {
            // Prints the raw scaled integers, not coordinates converted back.
            return string.Join(Environment.NewLine, points.Select(p => $"{p.X}, {p.Y}"));
        }
    }
}
