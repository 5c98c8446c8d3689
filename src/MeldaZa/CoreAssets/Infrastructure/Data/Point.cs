/*
 * A mutable 2D point that works with Vector: subtracting two points gives the Vector between them,
 * and adding or subtracting a Vector moves a point. Equality, hashing and ordering compare the raw
 * doubles exactly, with no tolerance, so points that differ only by rounding are unequal.
 */
using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Data
{
    /// <summary>
    /// A point in the plane of the slab.
    /// </summary>
    public struct Point : IEquatable<Point>, IComparable<Point>
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Point(Point point) : this(point.X, point.Y)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>
        /// The result points from point2 to point1, so (4,6) - (1,2) gives (3,4).
        /// </summary>
        public static Vector operator -(Point point1, Point point2)
        {
            return new Vector(point1.X - point2.X, point1.Y - point2.Y);
        }

        /// <summary>
        /// Adds the coordinates one by one, treating point2 as an offset.
        /// </summary>
        public static Point operator +(Point point1, Point point2)
        {
            return new Point(point1.X + point2.X, point1.Y + point2.Y);
        }

        /// <summary>The vector from the origin to the point.</summary>
        public Vector ToVector()
        {
            return new Vector(X, Y);
        }

        public static Point operator +(Point point, Vector vector)
        {
            return new Point(point.X + vector.X, point.Y + vector.Y);
        }

        public static Point operator -(Point point, Vector vector)
        {
            return new Point(point.X - vector.X, point.Y - vector.Y);
        }

        /// <summary>
        /// Goes through Equals, so the comparison is exact, and double.Equals also counts two NaN
        /// coordinates as equal.
        /// </summary>
        public static bool operator ==(Point point1, Point point2)
        {
            return point1.Equals(point2);
        }

        public static bool operator !=(Point point1, Point point2)
        {
            return !point1.Equals(point2);
        }

        /// <summary>Whether the other point lies at the same place.</summary>
        public bool Compare(Point other)
        {
            return Equals(other);
        }

        public Point Clone()
        {
            return new Point(X, Y);
        }

        public double DistanceTo(Point other)
        {
            var dx = X - other.X;
            var dy = Y - other.Y;
            // This is the Euclidean distance: from (0,0) to (3,4) it is 5.
            return Math.Sqrt((dx * dx) + (dy * dy));
        }

        /// <summary>Orders by X, then by Y.</summary>
        public int CompareTo(Point other)
        {
            var byX = X.CompareTo(other.X);
            // Y only breaks ties: (1,5) against (1,2) gives byX 0, then comparing 5 to 2 gives a
            // positive result.
            return byX != 0 ? byX : Y.CompareTo(other.Y);
        }

        public bool Equals(Point other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is Point && Equals((Point)obj);
        }

        public override int GetHashCode()
        {
            // Scaling the Y hash by 397 keeps (1,2) and (2,1) from always colliding, as plain XOR
            // would. The product wraps silently on overflow in the default unchecked context.
            return X.GetHashCode() ^ (Y.GetHashCode() * 397);
        }

        public override string ToString()
        {
            // The decimal separator follows the current culture, so 1.5 may print as 1,5 next to
            // the comma between the coordinates.
            return string.Format(CultureInfo.CurrentCulture, "{0}, {1}", X, Y);
        }
    }
}
