using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using GeometryEquations;
using GeometryUtilities;
using Microsoft.SqlServer.Types;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using ArgumentOutOfRangeException = MeldaZa.CoreAssets.Infrastructure.Exceptions.ArgumentOutOfRangeException;

namespace MeldaZa.CoreAssets.Geometry.Helpers
{
    /// <summary>
    /// Geometry helper.
    /// </summary>
    public static class GeometryHelper
    {
        #region Constants

        /// <summary>
        /// Right angle value.
        /// </summary>
        public const double RightAngleDegrees = 90.0;

        /// <summary>
        /// Zero.
        /// </summary>
        public const double ZeroValue = 0.0;

        /// <summary>
        /// PI value.
        /// </summary>
        public const double Pi = Math.PI;

        /// <summary>
        /// Represents value that is used to compare two double values.
        /// </summary>
        public const double Tolerance = 0.0001;

        #endregion Constants

        #region Methods

        #region PointContains

        /// <summary>
        /// Returns the projection of the given point on the line segment if it lies inside the segment.
        /// </summary>
        /// <param name="a">Start point of line segment.</param>
        /// <param name="b">End point of line segment.</param>
        /// <param name="c">Given point.</param>
        /// <returns>Projection point inside the segment, otherwise - null.</returns>
        public static Point? ProjectPointOnSegment(Point a, Point b, Point c)
        {
            Point? intersection = ProjectPointOnLine(a, b, c);
            if (intersection == null)
            {
                return null;
            }

            double minX = Math.Min(a.X, b.X);
            double maxX = Math.Max(a.X, b.X);
            double minY = Math.Min(a.Y, b.Y);
            double maxY = Math.Max(a.Y, b.Y);

            // The bounding-box test is exact, with no Tolerance. A projection that falls just
            // outside an axis-aligned segment because of rounding is rejected.
            return
                intersection.Value.X >= minX &&
                intersection.Value.X <= maxX &&
                intersection.Value.Y >= minY &&
                intersection.Value.Y <= maxY
                ? intersection
                : null;
        }

        /// <summary>
        /// Returns the projection of the given point on the line, clamped to the segment bounds.
        /// </summary>
        /// <param name="a">Start point of line segment.</param>
        /// <param name="b">End point of line segment.</param>
        /// <param name="c">Given point.</param>
        /// <returns>Intersection point or null.</returns>
        public static Point? ProjectPointOnSegmentClamped(Point a, Point b, Point c)
        {
            Point? intersection = ProjectPointOnLine(a, b, c);
            if (intersection == null)
            {
                return null;
            }

            double minX = Math.Min(a.X, b.X);
            double maxX = Math.Max(a.X, b.X);
            double minY = Math.Min(a.Y, b.Y);
            double maxY = Math.Max(a.Y, b.Y);

            var p = intersection.Value;
            // Clamping is done per axis to the segment's bounding box. Because the projection lies
            // on the line, clamping one axis brings the other to the same end point, so the result
            // is the nearer end.
            double x = (p.X >= minX) ? p.X : minX;
            x = (x <= maxX) ? x : maxX;

            p = intersection.Value;
            double y = (p.Y >= minY) ? p.Y : minY;
            y = (y <= maxY) ? y : maxY;

            return new Point(x, y);
        }

        /// <summary>
        /// Returns the projection of the given point on the line, if the line is defined.
        /// </summary>
        /// <param name="a">Start point of line segment.</param>
        /// <param name="b">End point of line segment.</param>
        /// <param name="c">Given point.</param>
        /// <returns>Intersection point or null.</returns>
        public static Point? ProjectPointOnLine(Point a, Point b, Point c)
        {
            Point d = new Point(0, 0);
            // A segment shorter than Tolerance on both axes has no usable direction, so null is
            // returned instead of dividing by almost zero.
            if (Math.Abs(b.X - a.X) < Tolerance && Math.Abs(b.Y - a.Y) < Tolerance)
            {
                return null;
            }

            // Dividing the dot product by the squared length gives the projection parameter t,
            // where t = 0 is at a and t = 1 is at b. Example: a=(0,0), b=(4,0), c=(1,3) gives t =
            // 4/16 = 0.25 and projection (1,0).
            double dotProduct = ((c.X - a.X) * (b.X - a.X)) + ((c.Y - a.Y) * (b.Y - a.Y));

            double len = Math.Pow(b.X - a.X, 2) + Math.Pow(b.Y - a.Y, 2);
            dotProduct /= len;

            d.X = a.X + (dotProduct * (b.X - a.X));
            d.Y = a.Y + (dotProduct * (b.Y - a.Y));

            return d;
        }

        #endregion PointContains

        #region Rotate

        /// <summary>
        /// Rotates specified point. (2D)
        /// </summary>
        /// <param name="target">Point to rotate.</param>
        /// <param name="origin">Around point.</param>
        /// <param name="angle">Angle in degrees.</param>
        /// <returns>Rotated point.</returns>
        public static Point Rotate(Point target, Point origin, double angle)
        {
            var tx = target.X;
            var ty = target.Y;
            var ox = origin.X;
            var oy = origin.Y;
            angle = DegreeToRadian(angle);
            target.X = ((tx - ox) * Math.Cos(angle)) - ((ty - oy) * Math.Sin(angle)) + ox;
            target.Y = ((tx - ox) * Math.Sin(angle)) + ((ty - oy) * Math.Cos(angle)) + oy;
            return target;
        }

        /// <summary>
        /// Rotates specified point. (3D)
        /// </summary>
        /// <param name="target">Point to rotate.</param>
        /// <param name="origin">Around point.</param>
        /// <param name="angle">Angle in degrees.</param>
        /// <returns>Rotated point.</returns>
        public static Point3D Rotate(Point3D target, Point3D origin, double angle)
        {
            var tx = target.X;
            var ty = target.Y;
            var ox = origin.X;
            var oy = origin.Y;
            // Only X and Y are rotated, which is a rotation about the Z axis through origin. Z is
            // kept and origin.Z is ignored.
            var radians = DegreeToRadian(angle);
            target.X = ((tx - ox) * Math.Cos(radians)) - ((ty - oy) * Math.Sin(radians)) + ox;
            target.Y = ((tx - ox) * Math.Sin(radians)) + ((ty - oy) * Math.Cos(radians)) + oy;
            return target;
        }

        /// <summary>
        /// Converts radians into degree.
        /// </summary>
        /// <param name="a">Number of radians.</param>
        /// <returns>Angle in degrees.</returns>
        public static double RadianToDegree(double a) => a * 180.0 / Math.PI;

        /// <summary>
        /// Converts degrees into radians.
        /// </summary>
        /// <param name="a">Angle in degrees.</param>
        /// <returns>Angle in radians.</returns>
        public static double DegreeToRadian(double a) => a * Math.PI / 180.0;

        #endregion Rotate

        #region AngleRotation

        /// <summary>
        /// Calculates four times the arc tangent of the given value in degrees.
        /// </summary>
        /// <param name="a">Given value.</param>
        /// <returns>Angle in degree.</returns>
        public static double ArcTangentAngleDegrees(double a)
        {
            return RadianToDegree(ArcTangentAngleRadians(a));
        }

        /// <summary>
        /// Calculates four times the arc tangent of the given value in radians.
        /// </summary>
        /// <param name="a">Given value.</param>
        /// <returns>Angle in radian.</returns>
        public static double ArcTangentAngleRadians(double a)
        {
            // Four times the arctangent turns a bulge value into the included angle of its arc.
            // Example: a bulge of 1 gives 4 * pi/4 = pi, a half circle.
            return NormalizeAngle(4.0 * Math.Atan(a), false, false);
        }

        #endregion AngleRotation

        #region ArcCenter

        /// <summary>
        /// Calculates length in plane.
        /// </summary>
        /// <param name="x1">Start x coordinate.</param>
        /// <param name="y1">Start y coordinate.</param>
        /// <param name="x2">End x coordinate.</param>
        /// <param name="y2">End y coordinate.</param>
        /// <returns>Plane length.</returns>
        public static double DistanceXY(double x1, double y1, double x2, double y2)
        {
            return Distance2D(x1, y1, x2, y2);
        }

        /// <summary>
        /// Calculates arc center from arc end points and bulge.
        /// </summary>
        /// <param name="x1">Start x coordinate.</param>
        /// <param name="y1">Start y coordinate.</param>
        /// <param name="x2">End x coordinate.</param>
        /// <param name="y2">End y coordinate.</param>
        /// <param name="bulge">Arc bulge.</param>
        /// <returns>Center coordinates (x, y).</returns>
        public static double[] ArcCenterFromBulge(double x1, double y1, double x2, double y2, double bulge)
        {
            // es is the distance from the chord midpoint to the centre, measured in half-chords.
            // Example: bulge 1 gives es = 0, so the centre is the chord midpoint. A bulge of 0
            // divides by zero and yields infinite coordinates.
            var es = ((1 / bulge) - bulge) / 2;
            var x = (x1 + x2 - ((y2 - y1) * es)) / 2;
            var y = (y1 + y2 + ((x2 - x1) * es)) / 2;
            return new[] { x, y };
        }

        #endregion ArcCenter

        #region SqrtCircleSegmentChord

        /// <summary>
        /// Calculates arc length given radius and angle.
        /// </summary>
        /// <param name="r">Radius.</param>
        /// <param name="angle">Angle in degree.</param>
        /// <returns>Arc length.</returns>
        public static double ArcLengthDegrees(double r, double angle)
        {
            return ArcLength(r, DegreeToRadian(angle));
        }

        /// <summary>
        /// Calculates arc length given radius and angle.
        /// </summary>
        /// <param name="r">Radius.</param>
        /// <param name="angleInRadian">Angle in radian.</param>
        /// <returns>Arc length.</returns>
        public static double ArcLength(double r, double angleInRadian)
        {
            // This equals r times the absolute angle. Example: r = 2 and pi/2 gives pi.
            var rotation = angleInRadian / DegreeToRadian(180);
            return Math.Abs(Math.PI * r * rotation);
        }

        /// <summary>
        /// Calculates length in plane.
        /// </summary>
        /// <param name="x1">Start x coordinate.</param>
        /// <param name="y1">Start y coordinate.</param>
        /// <param name="x2">End x coordinate.</param>
        /// <param name="y2">End y coordinate.</param>
        /// <returns>Plane length.</returns>
        public static double Distance2D(double x1, double y1, double x2, double y2)
        {
            return Distance3D(x1, y1, 0, x2, y2, 0);
        }

        /// <summary>
        /// Calculates length in 3D.
        /// </summary>
        /// <param name="x1">Start x coordinate.</param>
        /// <param name="y1">Start y coordinate.</param>
        /// <param name="z1">Start z coordinate.</param>
        /// <param name="x2">End x coordinate.</param>
        /// <param name="y2">End y coordinate.</param>
        /// <param name="z2">End z coordinate.</param>
        /// <returns>3D length.</returns>
        public static double Distance3D(
            double x1,
            double y1,
            double z1,
            double x2,
            double y2,
            double z2)
        {
            return Math.Sqrt(
                Math.Pow(Math.Abs(x1 - x2), 2) + Math.Pow(Math.Abs(y1 - y2), 2) + Math.Pow(Math.Abs(z1 - z2), 2));
        }

        /// <summary>
        /// Returns the point at the given fraction of the way from the first point to the second one.
        /// </summary>
        /// <param name="start">Start point.</param>
        /// <param name="end">End point.</param>
        /// <param name="fraction">Fraction of the distance.</param>
        /// <returns>Interpolated point.</returns>
        public static Point Interpolate(Point start, Point end, double fraction)
        {
            return start + ((end - start) * fraction);
        }

        /// <summary>
        /// Reduces angle by whole turns.
        /// </summary>
        /// <param name="angle">Angle.</param>
        /// <param name="keepFullTurn">If set to true, an angle of exactly one full turn is kept.</param>
        /// <param name="inDegrees">If set to true, the angle is in degrees, otherwise - in radians.</param>
        /// <returns>Normalized angle.</returns>
        public static double NormalizeAngle(double angle, bool keepFullTurn, bool inDegrees)
        {
            if (inDegrees)
            {
                angle = DegreeToRadian(angle);
            }

            double fullTurn = DegreeToRadian(360);
            if (keepFullTurn)
            {
                // With keepFullTurn, exactly one full turn stays 2*pi instead of becoming 0;
                // larger magnitudes are still reduced. Truncate keeps the sign, so -450 degrees
                // becomes -90, not 270.
                if (Math.Abs(angle) > fullTurn)
                {
                    angle -= Math.Truncate(angle / fullTurn) * fullTurn;
                }
            }
            else if (Math.Abs(angle) >= fullTurn)
            {
                angle -= Math.Truncate(angle / fullTurn) * fullTurn;
            }

            if (inDegrees)
            {
                angle = RadianToDegree(angle);
            }

            return angle;
        }

        /// <summary>
        /// Calculates angle of the segment to the x axis in degrees.
        /// </summary>
        /// <param name="x1">Start x coordinate.</param>
        /// <param name="y1">Start y coordinate.</param>
        /// <param name="x2">End x coordinate.</param>
        /// <param name="y2">End y coordinate.</param>
        /// <returns>Angle in degrees.</returns>
        public static double AngleBetweenDegrees(double x1, double y1, double x2, double y2)
        {
            return RadianToDegree(AngleBetweenRadians(x1, y1, x2, y2));
        }

        /// <summary>
        /// Calculates angle of the segment to the x axis in radians.
        /// </summary>
        /// <param name="x1">Start x coordinate.</param>
        /// <param name="y1">Start y coordinate.</param>
        /// <param name="x2">End x coordinate.</param>
        /// <param name="y2">End y coordinate.</param>
        /// <returns>Angle in radians.</returns>
        public static double AngleBetweenRadians(double x1, double y1, double x2, double y2)
        {
            return Math.Atan2(y2 - y1, x2 - x1);
        }

        /// <summary>
        /// Rotates point around center.
        /// </summary>
        /// <param name="centerX">Center x coordinate.</param>
        /// <param name="centerY">Center y coordinate.</param>
        /// <param name="x">Point x coordinate.</param>
        /// <param name="y">Point y coordinate.</param>
        /// <param name="angle">Angle in degrees.</param>
        /// <returns>Rotated coordinates (x, y).</returns>
        public static double[] RotatePointDegrees(double centerX, double centerY, double x, double y, double angle)
        {
            return RotatePointRadians(centerX, centerY, x, y, DegreeToRadian(angle));
        }

        /// <summary>
        /// Rotates point around center.
        /// </summary>
        /// <param name="centerX">Center x coordinate.</param>
        /// <param name="centerY">Center y coordinate.</param>
        /// <param name="x">Point x coordinate.</param>
        /// <param name="y">Point y coordinate.</param>
        /// <param name="angle">Angle in radians.</param>
        /// <returns>Rotated coordinates (x, y).</returns>
        public static double[] RotatePointRadians(double centerX, double centerY, double x, double y, double angle)
        {
            double rx = (Math.Cos(angle) * (x - centerX)) - (Math.Sin(angle) * (y - centerY)) + centerX;
            double ry = (Math.Sin(angle) * (x - centerX)) + (Math.Cos(angle) * (y - centerY)) + centerY;
            return new[] { rx, ry };
        }

        /// <summary>
        /// Checks if the distance between two circle centers lies between the difference and the sum of their radii.
        /// </summary>
        /// <param name="x1">First center x coordinate.</param>
        /// <param name="y1">First center y coordinate.</param>
        /// <param name="r1">First radius.</param>
        /// <param name="x2">Second center x coordinate.</param>
        /// <param name="y2">Second center y coordinate.</param>
        /// <param name="r2">Second radius.</param>
        /// <returns>True if the distance is in range, otherwise - false.</returns>
        public static bool IsInAnnulus(double x1, double y1, double r1, double x2, double y2, double r2)
        {
            // Squared values are compared so that no square root is needed. Both bounds are
            // inclusive: circles that touch inside or outside count as in range.
            double minSquared = Math.Pow(r1 - r2, 2);
            double distanceSquared = Math.Pow(x1 - x2, 2) + Math.Pow(y1 - y2, 2);
            if (minSquared <= distanceSquared)
            {
                double maxSquared = Math.Pow(r1 + r2, 2);
                if (distanceSquared <= maxSquared)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion SqrtCircleSegmentChord

        #region BoundingBoxTest

        /// <summary>
        /// Checks if point is inside rectangle.
        /// </summary>
        /// <param name="rectangleSize">Rectangle.</param>
        /// <param name="point">Point.</param>
        /// <returns>True if inside rectangle, otherwise - false.</returns>
        public static bool IsPointInSize(Size rectangleSize, Point point) =>
            point.X >= 0 && point.Y >= 0 && point.X <= rectangleSize.Width && point.Y <= rectangleSize.Height;

        /// <summary>
        /// Checks if point is inside rectangle boundingbox.
        /// </summary>
        /// <param name="rectangleBoundingBox">Rectangle boundingbox.</param>
        /// <param name="point">Point.</param>
        /// <returns>True if inside rectangle boundingbox, otherwise - false.</returns>
        public static bool IsPointInBoundingBox(BoundingBoxDataLight rectangleBoundingBox, Point point)
        {
            ValidationHelper.IsNotNull(rectangleBoundingBox, nameof(rectangleBoundingBox), Component.Geometry, "{EBF8E38B-1EBD-4AA6-9185-3C4EC48FBEF8}");
            return point.X >= rectangleBoundingBox.MinX &&
                   point.X <= rectangleBoundingBox.MaxX &&
                   point.Y >= rectangleBoundingBox.MinY &&
                   point.Y <= rectangleBoundingBox.MaxY;
        }

        /// <summary>
        /// Checks if point is inside circle.
        /// </summary>
        /// <param name="circleCenterPoint">Circle center point.</param>
        /// <param name="radius">Circle radius.</param>
        /// <param name="point">Point.</param>
        /// <returns>True if inside circle, otherwise - false.</returns>
        public static bool IsWithinDistance(Point circleCenterPoint, double radius, Point point)
        {
            var distance = Distance(circleCenterPoint, point);
            return distance <= radius;
        }

        /// <summary>
        /// Returns four segments of the rectangle boundingbox.
        /// </summary>
        /// <param name="workspaceSize">Rectangle boundingbox.</param>
        /// <returns>List of four segments.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists",
            Justification = "List is usefull here.")]
        public static List<SegmentData> GetSegments(BoundingBoxData workspaceSize)
        {
            ValidationHelper.IsNotNull(workspaceSize, nameof(workspaceSize), Component.Geometry, "{905470EA-C197-4653-9460-3D715CEF22AA}");
            return workspaceSize.Segments.ToList();
        }
        #endregion BoundingBoxTest

        #region Polygon

        /// <summary>
        /// Calculates cross product for the given points.
        /// </summary>
        /// <param name="a">Start point of line segment.</param>
        /// <param name="b">End point of line segment.</param>
        /// <param name="c">Given point.</param>
        /// <returns>Cross product.</returns>
        public static double CrossProduct(Point a, Point b, Point c) =>
            ((b.X - a.X) * (c.Y - a.Y)) - ((b.Y - a.Y) * (c.X - a.X));

        /// <summary>
        /// Calculates dot product for the given 3D vectors.
        /// </summary>
        /// <param name="a">First 3D vector.</param>
        /// <param name="b">Second 3D vector.</param>
        /// <returns>Dot product.</returns>
        public static double DotProduct(Vector3D a, Vector3D b) => (a.X * b.X) + (a.Y * b.Y) + (a.Z * b.Z);

        /// <summary>
        /// Calculates dot product for the given points.
        /// </summary>
        /// <param name="a">Start point of line segment.</param>
        /// <param name="b">End point of line segment.</param>
        /// <param name="c">Given point.</param>
        /// <returns>Dot product.</returns>
        public static double DotProduct(Point a, Point b, Point c) =>
            ((c.X - a.X) * (b.X - a.X)) + ((c.Y - a.Y) * (b.Y - a.Y));

        /// <summary>
        /// Computes the convex hull of a set of 2D points using the monotone chain algorithm.
        /// </summary>
        /// <param name="points">List of points.</param>
        /// <returns>Convex hull of a given points.</returns>
        public static IList<Point> ConvexHull(IList<Point> points)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{8C94F16D-021B-49B7-8993-E13181E80446}");

            int n = points.Count;
            int k = 0;
            // Monotone chain puts at most n points in the lower chain and adds up to n - 1 in the
            // upper chain, so 2n slots are always enough.
            var hull = new Point[n * 2];

            // Sort points lexicographically
            points = points.OrderBy(p => p.X).ThenBy(p => p.Y).ToList();

            // Build lower hull
            for (int i = 0; i < n; i++)
            {
                // Drop the last point of the current hull while it does not make a left turn
                while (k >= 2 && CrossProduct(hull[k - 2], hull[k - 1], points[i]) <= 0)
                {
                    k--;
                }

                hull[k++] = points[i];
            }

            // Build upper hull
            for (int i = n - 2, t = k + 1; i >= 0; i--)
            {
                // Drop the last point of the current hull while it does not make a left turn
                while (k >= t && CrossProduct(hull[k - 2], hull[k - 1], points[i]) <= 0)
                {
                    k--;
                }

                hull[k++] = points[i];
            }

            // The last point added is the leftmost point again, so a hull with at least two
            // distinct points comes back closed, with its first point repeated at the end. An
            // empty input returns an empty list and a single point returns just that point.
            return hull.Take(k).ToList();
        }

        /// <summary>
        /// Returns point that is shifted from <paramref name="point"/> 
        /// by <paramref name="angleInDegrees"/> for length <paramref name="length"/>.
        /// </summary>
        /// <param name="point">The <see cref="Point"/>.</param>
        /// <param name="angleInDegrees">The angle in degrees.</param>
        /// <param name="length">The length.</param>
        /// <returns>The point.</returns>
        public static Point ConstructPointAtAngle(Point point, double angleInDegrees, double length)
        {
            var x = point.X + Math.Cos(DegreeToRadian(angleInDegrees)) * length;
            var y = point.Y + Math.Sin(DegreeToRadian(angleInDegrees)) * length;
            return new Point(x, y);
        }

        /// <summary>
        /// Gets the angle from two lengths in degrees.
        /// </summary>
        /// <param name="x">The first length.</param>
        /// <param name="y">The second length.</param>
        /// <returns>The angle.</returns>
        public static float VectorAngleDegrees(double x, double y)
        {
            // The arguments are passed in the order (x, y), so the angle is measured from the
            // second length's axis toward the first. Example: x = 1, y = 0 gives 90. Negative
            // results are moved into the range from 0 up to 360.
            var val = (Math.Atan2(x, y) * 180) / Math.PI;
            if (val < 0)
            {
                val += 360;
            }

            return (float)val;
        }

        /// <summary>
        /// Checks if given point is inside or on edge of convex polygon or not.
        /// </summary>
        /// <param name="convexPolygonPoints">Convex polygon points.</param>
        /// <param name="point">Given point.</param>
        /// <returns>True if inside or on edge of convex polygon, otherwise - false.</returns>
        public static bool IsInsideOrOnEdge(IList<Point> convexPolygonPoints, Point point)
        {
            ValidationHelper.IsNotNull(convexPolygonPoints, nameof(convexPolygonPoints), Component.Geometry, "{657458A4-773E-4B5B-8F27-F11696572EA3}");
            // The list is expected to be closed, with the first point repeated at the end, so a
            // triangle has four entries; three or fewer entries are rejected. Only consecutive
            // pairs are walked and there is no wrap from the last point back to the first, which
            // relies on that closing point.
            if (convexPolygonPoints.Count <= 3)
            {
                return false;
            }

            int? sign = null;
            for (int i = 1; i < convexPolygonPoints.Count; i++)
            {
                Point m = convexPolygonPoints[i - 1];
                Point n = convexPolygonPoints[i];
                double v1x = m.X - point.X;
                double v1y = m.Y - point.Y;
                double v2x = n.X - point.X;
                double v2y = n.Y - point.Y;
                // The sign of the cross product of the vectors from the point to m and to n tells
                // which side of edge m-n the point lies on. A zero sign means the point is on the
                // edge's line and is skipped, so points on the boundary count as inside.
                var currentSign = Math.Sign((v1x * v2y) - (v1y * v2x));
                if (sign == null && currentSign != 0)
                {
                    sign = currentSign;
                }
                else if (currentSign != 0 && sign != currentSign)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if polygon is convex.
        /// </summary>
        /// <param name="points">List of points.</param>
        /// <returns>True if polygon is convex, otherwise - false.</returns>
        public static bool IsConvexPolygon(IList<Point> points)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{C8759655-426E-4818-A6E4-A58EA7E164EA}");
            // Four entries is a closed triangle, which is always convex.
            if (points.Count <= 4)
            {
                return true;
            }

            int? sign = null;
            // n leaves out the repeated closing point, so indices wrap modulo the number of
            // distinct vertices. Example: with 5 entries (a closed quadrilateral), n = 4 and
            // vertex 3 is followed by vertex 0.
            int n = points.Count - 1;
            for (int i = 0; i < n; i++)
            {
                int i0 = (i + 2) % n;
                int i1 = (i + 1) % n;
                double v1x = points[i0].X - points[i1].X;
                double v1y = points[i0].Y - points[i1].Y;
                double v2x = points[i].X - points[i1].X;
                double v2y = points[i].Y - points[i1].Y;
                var currentSign = Math.Sign((v1x * v2y) - (v1y * v2x));
                // The first sign is taken even when it is zero, which differs from
                // IsInsideOrOnEdge; a collinear first corner fixes the expected sign at zero.
                if (sign == null)
                {
                    sign = currentSign;
                }
                else if (currentSign != 0 && sign != currentSign)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Forming holes: each contained polygon becomes an opening of its smallest containing polygon.
        /// </summary>
        /// <param name="shape">Multi polygon.</param>
        public static void BuildPolygonHierarchy(ShapeData shape)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Component.Geometry, "{EAB476A9-B28B-4533-8956-C9C19F83A4FD}");
            // Sorting by area ascending means a polygon is checked against every other one; the
            // order matters later only for choosing the smallest container, which is recomputed
            // from PossibleParentPolygons.
            var polygons = shape.Polygons.OrderBy(p => p.SqlGeometry.STArea()).ToList();

            // Step 1.
            ResetOpeningPolygons(polygons);

            // The loop bounds come from shape.PolygonsCount while indexing the sorted copy; the
            // two are assumed to have the same length.
            for (int i = 0; i < shape.PolygonsCount; i++)
            {
                var polygon = polygons[i];
                for (int j = 0; j < shape.PolygonsCount; j++)
                {
                    var otherPolygon = polygons[j];
                    if (otherPolygon == polygon)
                    {
                        continue;
                    }

                    // Every containing polygon is recorded, not just the nearest one. A polygon
                    // nested three deep gets two possible parents here, and ParentPolygon is left
                    // pointing at whichever container was visited last; the next loop corrects it.
                    if (SqlGeometryHelper.Contains(polygon.SqlGeometry, otherPolygon.SqlGeometry))
                    {
                        otherPolygon.IsOpening = true;
                        polygon.ChildPolygons.Add(otherPolygon);
                        otherPolygon.PossibleParentPolygons.Add(polygon);
                        otherPolygon.ParentPolygon = polygon;
                    }
                }
            }

            // set parent
            foreach (var otherPolygon in polygons)
            {
                // The container with the least area is the direct parent. Example: a ring of area
                // 100 holds one of area 40 that holds one of area 5; the area-5 polygon lists both
                // and takes the area-40 one. A polygon with no container gets null.
                var smallestParentPolygon = otherPolygon.PossibleParentPolygons.OrderBy(p => p.SqlGeometry.STArea())
                    .FirstOrDefault();
                otherPolygon.ParentPolygon = smallestParentPolygon;
                var parentPolygon = smallestParentPolygon;

                // The polygon is then removed from the child list of every polygon except its
                // direct parent, so each ChildPolygons list ends up holding only immediate
                // children.
                foreach (var polygon in polygons.Where(p => p != parentPolygon))
                {
                    polygon.ChildPolygons.Remove(otherPolygon);
                }
            }

            // Nesting depth alternates between solid and opening: depth 0 is solid, depth 1 is an
            // opening, depth 2 is solid again inside that opening, and so on.
            polygons = FlattenPolygonHierarchy(polygons);

            // The shape is rebuilt from the reordered list so solid polygons come before openings.
            shape.Clear();
            shape.AddRange(polygons, false);
        }

        /// <summary>
        /// Turns polygons at odd nesting depth back into top level solid polygons.
        /// </summary>
        /// <param name="polygons">Polygons with assigned parents.</param>
        /// <returns>Polygons ordered so that solid polygons come before openings.</returns>
        internal static List<PolygonData> FlattenPolygonHierarchy(IList<PolygonData> polygons)
        {
            // Builds a tree keyed on ParentPolygon, with roots at depth 0. Only nodes at odd depth
            // with a parent are promoted to independent solids here.
            var nodes = polygons.AsHierarchy(p => p, p => p.ParentPolygon).Flatten().ToList();
            foreach (var node in nodes)
            {
                // Odd depth here follows the tree node depth, not the polygon's own nesting count;
                // a node promoted in this loop has its Parent cleared, which may change the depth
                // that later nodes report.
                if (node.Depth % 2 == 1 && node.Parent != null)
                {
                    node.Parent = null;
                    if (node.Entity.ParentPolygon != null)
                    {
                        node.Entity.ParentPolygon.ChildPolygons.Remove(node.Entity);
                    }

                    node.Entity.ParentPolygon = null;
                    node.Entity.IsOpening = false;
                }
            }

            // OrderBy is stable, so within each group (solids first, then openings) the area order
            // from the caller is kept.
            return polygons.OrderBy(p => p.IsOpening).ToList();
        }

        /// <summary>
        /// Calculates center point of polygon area.
        /// </summary>
        /// <param name="points">List of points.</param>
        /// <returns>Center point of polygon area.</returns>
        public static Point Centroid(IEnumerable<Point> points)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{17D6F749-5AC9-46C7-8ECD-4A6F0C5FFCE7}");
            List<Point> pointsList = points.ToList();
            // Three entries are the minimum before the closing duplicate is removed, and again
            // after it, so a closed triangle (four entries) still passes.
            if (pointsList.Count() < 3)
            {
                throw new ArgumentOutOfRangeException(nameof(points), "{7602E08F-4C0D-404D-A83C-6FB6B00C4C76}", Component.Geometry, ErrorType.InvalidMethodParameter);
            }

            // The unmodified list, closing point included, is kept for building edges so that the
            // edge from the last vertex back to the first exists.
            List<Point> originalPoints = new List<Point>(pointsList);
            PointsConverter.RemoveClosingDuplicate(pointsList);
            int pointsCount = pointsList.Count();

            if (pointsCount < 3)
            {
                throw new ArgumentOutOfRangeException(nameof(points), "{52B5721A-50FB-4801-A27E-4C130793B1B6}", Component.Geometry, ErrorType.InvalidMethodParameter);
            }

            Point centerPoint = default(Point);
            if (pointsCount == 3)
            {
                Point p1 = pointsList[0];
                Point p2 = pointsList[1];
                Point p3 = pointsList[2];
                // For a triangle the vertex average is the true centroid. Example: (0,0), (3,0),
                // (0,3) gives (1,1).
                centerPoint = new Point((p1.X + p2.X + p3.X) / 3, (p1.Y + p2.Y + p3.Y) / 3);
            }
            else
            {
                // For more than three vertices the result is not the area centroid. It is the
                // midpoint of the first diagonal, taken in index order, that lies strictly inside
                // the polygon and not on any edge. This keeps the point inside concave outlines.
                SqlGeometry polygon = SqlGeometryHelper.ConstructGeometry(pointsList, true);
                var segments = SegmentGeometry.CreateSegments(originalPoints).ToList();
                bool found = false;
                for (int i = 0; i < pointsList.Count; i++)
                {
                    Point p1 = pointsList[i];
                    for (int j = 0; j < pointsList.Count; j++)
                    {
                        Point p2 = pointsList[j];
                        // Neighbouring indices are skipped because their midpoint lies on an edge.
                        // The first and last vertices are also neighbours but differ by more than
                        // one index, and that case is caught by the edge test below.
                        if ((Math.Abs(i - j) <= 1) || (p1.X == p2.X && p1.Y == p2.Y))
                        {
                            continue;
                        }

                        Point midPoint = new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
                        SqlGeometry midPointGeometry = SqlGeometryHelper.ConstructGeometry(midPoint);
                        SegmentData segmentByMidPoint = segments.FirstOrDefault(s => SegmentGeometry.DoesLieOnSegment(s, midPoint));
                        if (segmentByMidPoint != null)
                        {
                            continue;
                        }

                        if (!polygon.STContains(midPointGeometry))
                        {
                            continue;
                        }

                        found = true;
                        centerPoint = midPoint;
                        break;
                    }

                    if (found)
                    {
                        break;
                    }
                }
            }

            // If no interior diagonal is found, for example when all points are collinear, the
            // default (0,0) is returned.
            return centerPoint;
        }

        /// <summary>
        /// Calculates center point of polygon area.
        /// </summary>
        /// <param name="polygon">Polygon.</param>
        /// <returns>Center point of polygon area.</returns>
        public static Point Centroid(PolygonData polygon)
        {
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Component.Geometry, "{AFBF9D44-E2F2-49E8-95E6-A77250D526E9}");

            if (polygon.Points2D.Count() < 3)
            {
                throw new ArgumentOutOfRangeException("PolygonGeometryData", "{64BE6FE1-721A-4910-BCD3-AF2F1937C0DE}", Component.Geometry);
            }

            // Points2DCount - 1 drops the closing point, assuming Points2D is closed. The called
            // overload removes a closing duplicate itself, so this only matters when the first and
            // last points are equal.
            var points = polygon.Points2D.Take(polygon.Points2DCount - 1).ToList();
            return Centroid(points);
        }

        /// <summary>
        /// Calculates distance between two points.
        /// </summary>
        /// <param name="p1">Start point.</param>
        /// <param name="p2">End point.</param>
        /// <returns>Distance between two points.</returns>
        public static double Distance(Point p1, Point p2)
        {
            var vy = p2.Y - p1.Y;
            var vx = p2.X - p1.X;
            return Math.Sqrt((vx * vx) + (vy * vy));
        }

        /// <summary>
        /// Returns nearest point to the given point.
        /// </summary>
        /// <param name="allPoints">List of all points.</param>
        /// <param name="targetPoint">Given point.</param>
        /// <returns>Nearest point to the given point.</returns>
        public static Point? FindNearestPoint(this IList<Point> allPoints, Point targetPoint)
        {
            return FindNearestPoint(allPoints, targetPoint, null);
        }

        /// <summary>
        /// Returns nearest point to the given point.
        /// </summary>
        /// <param name="allPoints">List of all points.</param>
        /// <param name="targetPoint">Given point.</param>
        /// <param name="maxRadius">Search radius.</param>
        /// <returns>Nearest point to the given point.</returns>
        public static Point? FindNearestPoint(this IList<Point> allPoints, Point targetPoint, double? maxRadius)
        {
            ValidationHelper.IsNotNull(allPoints, nameof(allPoints), Component.Infrastructure, "{79C25A71-77CB-43DD-B477-7FF546FB34EC}");
            double? minDistance = null;
            Point? result = null;

            var maxRadiusSquare = maxRadius * maxRadius;
            foreach (Point point in allPoints)
            {
                var distanceSquared = DistanceSquared(point, targetPoint);

                // Points at exactly maxRadius are excluded. Both sides are squared, so no square
                // root is taken per point.
                if (maxRadiusSquare != null && distanceSquared >= maxRadiusSquare && maxRadius.HasValue)
                {
                    continue;
                }

                // Using >= keeps the first of several equally near points. An empty list returns
                // null.
                if (minDistance != null && distanceSquared >= minDistance)
                {
                    continue;
                }

                minDistance = distanceSquared;
                result = point;
            }

            return result;
        }

        /// <summary>
        /// Calculates squared distance between two points.
        /// </summary>
        /// <param name="p1">Start point.</param>
        /// <param name="p2">End point.</param>
        /// <returns>Squared distance between two points.</returns>
        public static double DistanceSquared(Point p1, Point p2)
        {
            var vy = p2.Y - p1.Y;
            var vx = p2.X - p1.X;
            return (vx * vx) + (vy * vy);
        }

        /// <summary>
        /// Calculates distance between two vertices in 3D space.
        /// </summary>
        /// <param name="v1">The start point in 3D space.</param>
        /// <param name="v2">The end point in 3D space.</param>
        /// <returns>The distance between points.</returns>
        public static double Distance(Point3D v1, Point3D v2)
        {
            var dX = v2.X - v1.X;
            var dY = v2.Y - v1.Y;
            var dZ = v2.Z - v1.Z;
            return Math.Sqrt((dX * dX) + (dY * dY) + (dZ * dZ));
        }

        /// <summary>
        /// Performs hit test for two shapes (SqlGeometry).
        /// </summary>
        /// <param name="shape">The 2D shape.</param>
        /// <param name="point">The 2D point or polygon to hit test.</param>
        /// <returns>True if hit test is success.</returns>
        internal static bool HitTest(ShapeData shape, SqlGeometry point)
        {
            // The first polygon is taken as the outer boundary and every later polygon as an
            // opening. The point hits only if it is inside the first polygon and inside none of
            // the others. STContains excludes the boundary, so a point on any edge is not a hit
            // here.
            bool result = shape.Polygons[0].SqlGeometry.STContains(point).Value;

            if (shape.PolygonsCount == 1)
            {
                return result;
            }

            // Skipping the first polygon keeps it from being tested as its own opening.
            return result && !shape.Polygons.Skip(1).Any(
                       polygon =>
                           polygon.SqlGeometry.STContains(point).Value);
        }

        /// <summary>
        /// Performs hit test for 2D shape and given 2D point
        /// </summary>
        /// <param name="shape">2D shape.</param>
        /// <param name="point">2D point (mouse position).</param>
        /// <returns>Returns true if hit test success, false otherwise.</returns>
        public static bool HitTest(ShapeData shape, Point point)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Component.Geometry, "{A5913044-DA6D-47BE-8968-9D7D7C8D42C0}");

            if (!shape.Polygons.Any())
            {
                return false;
            }

            SqlGeometry sqlPoint = SqlGeometryHelper.ConstructGeometry(point);

            return HitTest(shape, sqlPoint);
        }

        /// <summary>
        /// Performs hit test for 2D shape and given 2D point, including the edges of the first polygon.
        /// </summary>
        /// <param name="shape">2D shape.</param>
        /// <param name="point">2D point (mouse position).</param>
        /// <returns>Returns true if hit test success, false otherwise.</returns>
        public static bool HitTestIncludingEdges(ShapeData shape, Point point)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Component.Geometry, "{A5913044-DA6D-47BE-8968-9D7D7C8D42C0}");

            if (HitTest(shape, point))
            {
                return true;
            }

            // Only the edges of the first, outer polygon are checked. A point lying on an
            // opening's edge is not in the interior of the opening and not on the outer edge, so
            // it is treated as a hit by HitTest already.
            foreach (var segment in shape.Polygons[0].Segments)
            {
                var startPoint = segment.StartPoint;
                var endPoint = segment.EndPoint;
                if (IsPointOnSegment(point, startPoint, endPoint))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether given point is on given line segment or not.
        /// </summary>
        /// <param name="point">Given point.</param>
        /// <param name="startPoint">Line segment start point.</param>
        /// <param name="endPoint">Line segment end point.</param>
        /// <returns>True if point is on line segment, otherwise - false.</returns>
        public static bool IsPointOnSegment(Point point, Point startPoint, Point endPoint)
        {
            const double DELTA = 0.0001;
            if (Math.Abs(CrossProduct(startPoint, endPoint, point)) > DELTA)
            {
                return false;
            }

            double dotProduct = DotProduct(startPoint, endPoint, point);
            if (dotProduct < 0)
            {
                return false;
            }

            // A dot product between 0 and the squared length means the point lies between the end
            // points along the segment. The collinearity test uses an absolute cross-product
            // value, so its distance tolerance shrinks as the segment gets longer.
            var sumOfPowerOption = Math.Pow(Distance2D(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y), 2);
            if (dotProduct > sumOfPowerOption)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs hit test for 2D shape and given 2D polygon
        /// </summary>
        /// <param name="shape">2D shape.</param>
        /// <param name="selectionPolygon">Selection polygon.</param>
        /// <returns>Returns true if hit test success, false otherwise.</returns>
        public static bool HitTest(ShapeData shape, PolygonData selectionPolygon)
        {
            ValidationHelper.IsNotNull(shape, nameof(shape), Component.Geometry, "{C787DC57-7F51-4930-A029-E2C6B701A613}");
            ValidationHelper.IsNotNull(selectionPolygon, nameof(selectionPolygon), Component.Geometry, "{5EB1462A-ED42-4967-9194-BDF8E22A6717}");

            if (!shape.Polygons.Any())
            {
                return false;
            }

            // The selection must fully contain the outer polygon; openings do not take part. A
            // shape only partly inside the selection is not selected.
            return selectionPolygon.SqlGeometry.STContains(shape.Polygons[0].SqlGeometry).Value;
        }

        /// <summary>
        /// Creates circle 3D.
        /// </summary>
        /// <param name="center">Circle center point.</param>
        /// <param name="r">Circle radius.</param>
        /// <param name="numberOfSegmentsPerSide">Number of segments per side.</param>
        /// <param name="isClosed">If set to true, the circle is closed.</param>
        /// <returns>List of <see cref="Point3D"/>.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point3D> ConstructRegularPolygon(Point3D center, double r, int numberOfSegmentsPerSide)
        {
            return ConstructRegularPolygon(center, r, numberOfSegmentsPerSide, 0, true);
        }

        public static List<Point3D> ConstructCircle(Point3D center, double r, int numberOfSegmentsPerSide, bool isClosed)
        {
            return ConstructRegularPolygon(center, r, numberOfSegmentsPerSide, 0, isClosed);
        }

        /// <summary>
        /// Creates circle 3D.
        /// </summary>
        /// <param name="center">Circle center point.</param>
        /// <param name="r">Circle radius.</param>
        /// <param name="numberOfSegmentsPerSide">Number of segments per side.</param>
        /// <param name="isClosed">If set to true, the circle is closed.</param>
        /// <param name="angle">Angle in radians.</param>
        /// <returns>List of <see cref="Point3D"/>.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point3D> ConstructCircle(Point3D center, double r, int numberOfSegmentsPerSide, bool isClosed, double angle)
        {
            return ConstructRegularPolygon(center, r, numberOfSegmentsPerSide, angle, isClosed);
        }

        /// <summary>
        /// Creates circle 3D.
        /// </summary>
        /// <param name="center">Circle center point.</param>
        /// <param name="r">Circle radius.</param>
        /// <param name="numberOfSegmentsPerSide">Number of segments per side.</param>
        /// <returns>List of <see cref="Point3D"/>.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point3D> ConstructCircle(
            Point3D center,
            double r,
            int numberOfSegmentsPerSide)
        {
            return ConstructRegularPolygon(center, r, numberOfSegmentsPerSide, 0, true);
        }

        /// <summary>
        /// Creates regular polygon 2D.
        /// </summary>
        /// <param name="center">Circle center point.</param>
        /// <param name="r">Circle radius.</param>
        /// <param name="numberOfSegmentsPerSide">Number of segments per side.</param>
        /// <param name="angle">Angle in radians.</param>
        /// <param name="isClosed">If set to true, the regular polygon is closed.</param>
        /// <returns>List of <see cref="Point"/>.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point> ConstructRegularPolygon2D(Point center, double r, int numberOfSegmentsPerSide, double angle, bool isClosed)
        {
            if (r <= 0)
            {
                throw new ArgumentOutOfRangeException("radius", "{9E54736A-51ED-4732-98DE-7252958A570F}", Component.Geometry);
            }

            if (numberOfSegmentsPerSide < 3)
            {
                throw new ArgumentOutOfRangeException("numberOfSides", "{58FD9ED3-063B-4474-ACCB-ABB2359694D8}", Component.Geometry);
            }

            var items = new List<Point>(numberOfSegmentsPerSide + 2);
            // Vertices are produced with the index counting down, so the outline runs clockwise in
            // a y-up system; angle rotates the first vertex (i = 0 lands last). Example: 4
            // segments with angle 0 gives (r,0) rotated through 270, 180, 90, then 0 degrees.
            var args = 2 * Math.PI / numberOfSegmentsPerSide;
            double tempX = center.X;
            double tempY = center.Y;
            for (int i = numberOfSegmentsPerSide - 1; i >= 0; i--)
            {
                var tx = tempX + (r * Math.Cos((i * args) + angle));
                var ty = tempY + (r * Math.Sin((i * args) + angle));
                items.Add(new Point(tx, ty));
            }

            if (isClosed)
            {
                // The closing point is a copy of the first generated vertex, so a closed list has
                // one more entry than there are sides.
                items.Add(items[0]);
            }

            return items;
        }

        /// <summary>
        /// Creates regular polygon 3D.
        /// </summary>
        /// <param name="center">Circle center point.</param>
        /// <param name="r">Circle radius.</param>
        /// <param name="numberOfSegmentsPerSide">Number of segments per side.</param>
        /// <param name="angle">Angle in radians.</param>
        /// <param name="isClosed">If set to true, the regular polygon is closed.</param>
        /// <returns>List of <see cref="Point3D"/>.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point3D> ConstructRegularPolygon(Point3D center, double r, int numberOfSegmentsPerSide, double angle, bool isClosed)
        {
            if (r <= 0)
            {
                throw new ArgumentOutOfRangeException("radius", "{FE8A6385-36DA-4EAA-B4DA-1EC5CC479B4E}", Component.Geometry);
            }

            if (numberOfSegmentsPerSide < 3)
            {
                throw new ArgumentOutOfRangeException("numberOfSides", "{8671A124-2966-426B-A8B8-FAD0BD4F4AFD}", Component.Geometry);
            }

            var items = new List<Point3D>();
            var args = 2 * Math.PI / numberOfSegmentsPerSide;
            double tempX = center.X;
            double tempY = center.Y;
            for (int i = numberOfSegmentsPerSide - 1; i >= 0; i--)
            {
                var tx = tempX + (r * Math.Cos((i * args) + angle));
                var ty = tempY + (r * Math.Sin((i * args) + angle));
                // All vertices share center.Z, so the polygon lies in a horizontal plane.
                items.Add(new Point3D(tx, ty, center.Z));
            }

            if (isClosed)
            {
                items.Add(items[0]);
            }

            return items;
        }

        /// <summary>
        /// Calculate Point using Angle (ShapeAngle2D)
        /// </summary>
        /// <param name="point">Point.</param>
        /// <param name="r">Radius.</param>
        /// <param name="azimuth">Azimuth in radians.</param>
        /// <returns>Point calculated using angle.</returns>
        public static Point ConstructPointRadian(Point point, double r, double azimuth)
        {
            var tempX = point.X;
            var tempY = point.Y;
            var tx = tempX + (r * Math.Cos(azimuth));
            var ty = tempY + (r * Math.Sin(azimuth));

            return new Point(tx, ty);
        }

        /// <summary>
        /// Calculate Point using Angle
        /// </summary>
        /// <param name="point">Point.</param>
        /// <param name="r">Radius.</param>
        /// <param name="azimuth">Azimuth in degrees.</param>
        /// <returns>Point calculated using angle.</returns>
        public static Point ConstructPointDegree(Point point, double r, double azimuth)
        {
            return ConstructPointRadian(point, r, DegreeToRadian(azimuth));
        }

        /// <summary>
        /// Calculates rectangle area.
        /// </summary>
        /// <param name="p1">First vertice.</param>
        /// <param name="p2">Second vertice.</param>
        /// <returns>Area of rectangle.</returns>
        public static double RectangleMeasure(Point3D p1, Point3D p2)
        {
            var widthWPF = Math.Abs(p2.X - p1.X);
            var lengthWPF = Math.Abs(p2.Y - p1.Y);
            var area = widthWPF * lengthWPF;
            return global::GeometryUtilities.Tolerance.RoundCoarse(area);
        }

        /// <summary>
        /// Returns true if rectangle of four given points can be constructed.
        /// </summary>
        /// <param name="p1">First vertice.</param>
        /// <param name="p2">Second vertice.</param>
        /// <returns>True if rectangle can be constructed, otherwise - false.</returns>
        public static bool IsValidRectangle(Point3D p1, Point3D p2)
        {
            // Equal X or Y means zero width or height. The area check below uses coarse rounding,
            // so a rectangle that is very thin can still be rejected.
            if (p1 == p2)
            {
                return false;
            }

            if (p1.X == p2.X)
            {
                return false;
            }

            if (p1.Y == p2.Y)
            {
                return false;
            }

            return RectangleMeasure(p1, p2) > 0;
        }

        /// <summary>
        /// Constructs the rectangle edges from given points as pairs of segment end points.
        /// </summary>
        /// <param name="p1">First vertice.</param>
        /// <param name="p2">Second vertice.</param>
        /// <returns>List of <see cref="Point3D"/>, two per edge.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point3D> ConstructRectangleTriangles(Point3D p1, Point3D p2)
        {
            List<Point3D> result = new List<Point3D>();
            if (!IsValidRectangle(p1, p2))
            {
                return result;
            }

            // Returns four edges as eight points: the left side, the top, the base from origin,
            // and the right side, each as a start and end pair. Z is taken from p1 throughout.
            Vector3D diagonal = p2 - p1;
            var origin = p1;
            var originShiftedByY = new Point3D(origin.X, origin.Y + diagonal.Y, origin.Z);
            var opposite = new Point3D(origin.X + diagonal.X, origin.Y + diagonal.Y, origin.Z);
            var originShiftedByX = new Point3D(origin.X + diagonal.X, origin.Y, origin.Z);

            result.Add(originShiftedByY);
            result.Add(opposite);
            result.Add(origin);
            result.Add(originShiftedByY);
            result.Add(origin);
            result.Add(originShiftedByX);
            result.Add(originShiftedByX);
            result.Add(opposite);

            return result;
        }

        /// <summary>
        /// Constructs rectangle from given points.
        /// </summary>
        /// <param name="p1">First vertice.</param>
        /// <param name="p2">Second vertice.</param>
        /// <returns>Rectangle list of <see cref="Point3D"/>.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point3D> ConstructRectangle(Point3D p1, Point3D p2)
        {
            List<Point3D> result = new List<Point3D>();
            if (!IsValidRectangle(p1, p2))
            {
                return result;
            }

            // The minimum corner is used so the outline always starts at the lower-left corner and
            // runs counter-clockwise in a y-up system, whichever corner the points are given in.
            var point1 = new Point3D(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Min(p1.Z, p2.Z));

            var byXdiff = Math.Abs(p1.X - p2.X);
            var byYdiff = Math.Abs(p1.Y - p2.Y);

            result.Add(point1);

            result.Add(new Point3D(point1.X + byXdiff, point1.Y, point1.Z));
            result.Add(new Point3D(point1.X + byXdiff, point1.Y + byYdiff, point1.Z));
            result.Add(new Point3D(point1.X, point1.Y + byYdiff, point1.Z));
            result.Add(point1);

            return result;
        }

        /// <summary>
        /// Constructs thin closed outline of a line from given points.
        /// </summary>
        /// <param name="p1">First vertice.</param>
        /// <param name="p2">Second vertice.</param>
        /// <returns>Line list of <see cref="Point3D"/>.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point3D> ConstructThickLine(Point3D p1, Point3D p2)
        {
            List<Point3D> result = new List<Point3D>();
            if (p1 == p2)
            {
                return result;
            }

            // The outline is widened by a tiny offset so that a line becomes a polygon with
            // non-zero area. A vertical line is widened in X and a horizontal one in Y.
            double delta = 0.001;
            if (p1.X == p2.X)
            {
                result.Add(p1);
                result.Add(new Point3D(p1.X + delta, p1.Y, p1.Z));
                // This point takes p2's Y and Z, so the offset edge runs along Y beside the line
                // back toward p2.
                result.Add(new Point3D(p1.X + delta, p2.Y, p2.Z));
                result.Add(p2);
                result.Add(p1);
            }
            else if (p1.Y == p2.Y)
            {
                result.Add(p1);
                result.Add(p2);
                result.Add(new Point3D(p2.X, p2.Y + delta, p2.Z));
                result.Add(new Point3D(p1.X, p1.Y + delta, p1.Z));
                result.Add(p1);
            }
            else
            {
                var first = PointsConverter.ToPoint2D(p1);
                var second = PointsConverter.ToPoint2D(p2);

                // Points are ordered by X so that the offset side depends only on the slope, not
                // on the drawing direction.
                if (first.X > second.X)
                {
                    ParametersHelper.Swap(ref first, ref second);
                }

                LineEquation lineEquation = new LineEquation(first, second);
                // With a small coefficient A, the X offset is shrunk so the perpendicular step
                // stays thin.
                if (Math.Abs(lineEquation.A) < 0.1)
                {
                    delta = 0.000001;
                }

                // The offset's sign is chosen from the sign of A so the outline is widened to a
                // fixed side, following the LineEquation convention.
                if (Math.Sign(lineEquation.A) > 0)
                {
                    delta = -delta;
                }

                var l3 = new List<Point>();
                l3.Add(first);
                l3.Add(second);
                l3.Add(lineEquation.GetPerpendicularLineEquation(second).CalculateY(second.X + delta));
                l3.Add(lineEquation.GetPerpendicularLineEquation(first).CalculateY(first.X + delta));
                l3.Add(first);

                result.AddRange(l3.Select(p => PointsConverter.ToPoint3D(p)));
            }

            return result;
        }

        /// <summary>
        /// Construct polygon from given points.
        /// </summary>
        /// <param name="points">Constructed polygon vertices points.</param>
        /// <returns>Polygon build from given points.</returns>
        public static PolygonData CreatePolygon(params Point[] points)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{B290AA4D-F636-4049-9CB0-E9EB69D5F4D3}");

            return new PolygonData(PointsConverter.ToPoints3D(points));
        }

        /// <summary>
        /// Gets all intersection points of the polygon segments with the given segment.
        /// </summary>
        /// <param name="polygons">Given polygon.</param>
        /// <param name="segment">Given segment.</param>
        /// <returns>List of intersection points.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1002:DoNotExposeGenericLists")]
        public static List<Point> GetSegmentIntersections(IEnumerable<PolygonData> polygons, SegmentData segment)
        {
            ValidationHelper.IsNotNull(polygons, nameof(polygons), Component.Geometry, "{7AB251A8-C782-4783-911F-77E3E40408F9}");
            ValidationHelper.IsNotNull(segment, nameof(segment), Component.Geometry, "{9D6C9EF8-DB29-4D90-9AEA-57BCE6413B79}");
            return
                polygons
                .SelectMany(p => p.Segments.Select(s => SegmentGeometry.Intersection(segment, s)))
                .Where(i => i != null)
                .Select(i => i.Value)
                .ToList();
        }

        /// <summary>
        /// Check if given bounding box contains given point.
        /// </summary>
        /// <param name="boundingBoxData">Given bounding box.</param>
        /// <param name="point">Given point.</param>
        /// <param name="radius">Search radius.</param>
        /// <returns>True if box contains point in the given radius, otherwise - false.</returns>
        public static bool IsCircleInsideWorkspace(BoundingBoxDataLight boundingBoxData, Point point, double radius)
        {
            // Only the centre and four axis points are tested. For a rectangular workspace this is
            // enough, since its boundary is axis-aligned.
            return
                IsPointInsideWorkspace(boundingBoxData, point) &&
                IsPointInsideWorkspace(boundingBoxData, new Point(point.X - radius, point.Y)) &&
                IsPointInsideWorkspace(boundingBoxData, new Point(point.X + radius, point.Y)) &&
                IsPointInsideWorkspace(boundingBoxData, new Point(point.X, point.Y - radius)) &&
                IsPointInsideWorkspace(boundingBoxData, new Point(point.X, point.Y + radius));
        }

        /// <summary>
        /// Check if given bounding box contains given point.
        /// </summary>
        /// <param name="workspaceSize">Given bounding box.</param>
        /// <param name="point">Given point.</param>
        /// <returns>True if box contains point, otherwise - false.</returns>
        public static bool IsPointInsideWorkspace(BoundingBoxDataLight workspaceSize, Point point)
        {
            ValidationHelper.IsNotNull(workspaceSize, nameof(workspaceSize), Component.Geometry, "{12591C2A-3A99-40B2-95E6-724DDAB330D6}");
            return workspaceSize.IsInside(point);
        }

        /// <summary>
        /// Check whether the point is located within the polygon or not.
        /// <para>
        /// Source: http://stackoverflow.com/a/11716171.
        /// </para>
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="pointsCount">Points count.</param>
        /// <param name="point">Point to check.</param>
        /// <returns>Returns true if the point is located within the polygon, false otherwise.</returns>
        [SuppressMessage(
            "StyleCop.CSharp.DocumentationRules",
            "SA1650:ElementDocumentationMustBeSpelledCorrectly",
            Justification = "It is a link.")]
        public static bool CheckIfPointIsInPolygon(IReadOnlyList<Point> points, int pointsCount, Point point)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Geometry, "{ABD0C485-D56B-4B06-BCB2-CA6A994ADD43}");

            bool result = false;

            double x = point.X;
            double y = point.Y;

            // j starts at the last index, so the edge from the last point back to the first is
            // always included; a closed list just adds a zero-length edge that is never counted.
            for (int i = 0, j = pointsCount - 1; i < pointsCount; j = i++)
            {
                Point pointI = points[i], pointJ = points[j];
                // Even-odd ray cast to the right: each edge that crosses the point's horizontal
                // line to the right of the point flips the result. The strict > on Y makes a
                // vertex on the ray count once and keeps the division away from horizontal edges.
                // Points on the boundary may go either way.
                if ((pointI.Y > y) != (pointJ.Y > y) &&
                    x < ((((pointJ.X - pointI.X) * (y - pointI.Y)) / (pointJ.Y - pointI.Y)) + pointI.X))
                {
                    result = !result;
                }
            }

            return result;
        }

        /// <summary>
        /// Check if one polygon is inside another
        /// </summary>
        /// <param name="firstPolygon">First polygon.</param>
        /// <param name="secondPolygon">Second polygon.</param>
        /// <returns>True if the first polygon is inside the second one.</returns>
        public static bool IsPolygonInside(PolygonData firstPolygon, PolygonData secondPolygon)
        {
            ValidationHelper.IsNotNull(firstPolygon, nameof(firstPolygon), Component.Geometry, "{D5B1F9CC-8F5E-4083-9EDE-7D527A469310}");
            ValidationHelper.IsNotNull(secondPolygon, nameof(secondPolygon), Component.Geometry, "{8137A527-E589-46E0-A612-1E243BE45ED6}");

            // The argument order is reversed: the second polygon is the container.
            return SqlGeometryHelper.Contains(secondPolygon.SqlGeometry, firstPolygon.SqlGeometry);
        }

        /// <summary>
        /// Check if polygon is inside any of other polygons
        /// </summary>
        /// <param name="polygon">First polygon.</param>
        /// <param name="otherPolygons">Other polygons.</param>
        /// <returns>True if the polygon is inside any of other polygons.</returns>
        public static bool IsPolygonInside(PolygonData polygon, IEnumerable<PolygonData> otherPolygons)
        {
            ValidationHelper.IsNotNull(polygon, nameof(polygon), Component.Geometry, "{E7CBD81F-9A1F-4FEE-8FFD-EBBC1D6A03D3}");
            ValidationHelper.IsNotNull(otherPolygons, nameof(otherPolygons), Component.Geometry, "{CA363D92-D246-4511-89B3-BD0F17076025}");

            foreach (PolygonData otherPolygon in otherPolygons)
            {
                if (IsPolygonInside(polygon, otherPolygon))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes lying on the same line points.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="deltaPositionValue">Delta.</param>
        /// <returns>The list of points without lying on the same line points.</returns>
        public static List<Point> SimplifyPolygon(IList<Point> points, double deltaPositionValue = 0.0001)
        {
            var result = RemoveUnneccessaryPointsInternal(points, deltaPositionValue);

            // With three or fewer points there is nothing to gain from a second pass, and a closed
            // triangle stripped of its closing point would be too short to rotate usefully.
            if (result.Count > 3)
            {
                var isClosed = false;
                // A closed ring repeats its first point at the end. That duplicate is removed
                // before rotating and re-added after, so the rotated list is still closed with
                // matching ends instead of carrying the old closing point in the middle.
                if (result.First().Equals(result.Last()))
                {
                    isClosed = true;
                    result.RemoveAt(result.Count - 1);
                }

                // Shifting the start by two vertices lets the second pass test the points that
                // were fixed as first and last in the first pass. The first pass never drops the
                // end points, so a collinear vertex sitting at the seam of a closed ring would
                // otherwise survive.
                result = result.Rotate(2);

                if (isClosed)
                {
                    result.Add(result.First());
                }

                result = RemoveUnneccessaryPointsInternal(result, deltaPositionValue);
            }

            return result;
        }

        /// <summary>
        /// Cyclic left shift by count. Example: [a,b,c,d,e] rotated by 2 gives [c,d,e,a,b]. Assumes
        /// count does not exceed the list length; a larger count just returns the list unchanged in
        /// order.
        /// </summary>
        private static List<T> Rotate<T>(this List<T> items, int count)
        {
            return items.Skip(count).Concat(items.Take(count)).ToList();
        }

        /// <summary>
        /// Keeps the first and last points always; each middle point is kept only if it is not
        /// collinear with the last kept point and the next input point. Comparing against the last
        /// kept point (j) rather than the previous input point lets a run of nearly collinear
        /// points collapse to its ends. Needs at least one point; an empty list throws on
        /// points[0].
        /// </summary>
        private static List<Point> RemoveUnneccessaryPointsInternal(IList<Point> points, double deltaPositionValue)
        {
            var pointsCount = points.Count;
            var result = new List<Point> { points[0] };
            var j = 0;
            // The loop stops before the last index because points[i + 1] is read; with one or two
            // points the loop body never runs and the result is just the ends.
            for (var i = 1; i < pointsCount - 1; i++)
            {
                var p1 = points[j];
                var p = points[i];
                if (!SegmentGeometry.IsCollinear(p1, p, points[i + 1], deltaPositionValue))
                {
                    result.Add(p);
                    // j moves only when a point is kept, so the next collinearity test is made
                    // from the last point that stays in the outline.
                    j = i;
                }
            }

            // For a single-point input the first and last points are the same, so that point
            // appears twice in the result.
            result.Add(points[pointsCount - 1]);
            return result;
        }

        private static void ResetOpeningPolygons(IEnumerable<PolygonData> polygons)
        {
            foreach (var polygon in polygons)
            {
                polygon.ParentPolygon = null;
                polygon.IsOpening = false;
                polygon.ChildPolygons.Clear();
                polygon.PossibleParentPolygons.Clear();
            }
        }
        #endregion Polygon

        #endregion Methods
    }
}
