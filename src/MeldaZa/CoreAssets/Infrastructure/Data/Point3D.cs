/*
 * A mutable 3D point paired with Vector3D: subtracting two points gives a Vector3D, adding or
 * subtracting one moves a point, and DistanceTo reuses that subtraction. Equality and hashing
 * compare X, Y and Z exactly.
 */
using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Data
{
    /// <summary>
    /// A point in model space. Z is zero for points given by X and Y only.
    /// </summary>
    public struct Point3D : IEquatable<Point3D>
    {
        public static readonly Point3D Origin = new Point3D(0.0, 0.0, 0.0);

        /// <summary>
        /// Z defaults to 0.0, so a call with two arguments puts the point in the XY plane.
        /// </summary>
        public Point3D(double x, double y, double z = 0.0)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3D(Point point) : this(point.X, point.Y)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public static Point3D operator +(Point3D point, Vector3D vector)
        {
            return new Point3D(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        }

        public static Point3D operator -(Point3D point, Vector3D vector)
        {
            return new Point3D(point.X - vector.X, point.Y - vector.Y, point.Z - vector.Z);
        }

        public static Vector3D operator -(Point3D point1, Point3D point2)
        {
            return new Vector3D(point1.X - point2.X, point1.Y - point2.Y, point1.Z - point2.Z);
        }

        public static bool operator ==(Point3D point1, Point3D point2)
        {
            return point1.Equals(point2);
        }

        public static bool operator !=(Point3D point1, Point3D point2)
        {
            return !point1.Equals(point2);
        }

        /// <summary>Moves the point in place.</summary>
        public void Offset(double offsetX, double offsetY, double offsetZ)
        {
            // Changes this instance only; called on a copy, such as a struct returned from a
            // property, it moves the copy and not the stored point.
            X += offsetX;
            Y += offsetY;
            Z += offsetZ;
        }

        public double DistanceTo(Point3D other)
        {
            // This is the length of the difference vector: from (4,6,3) to (1,2,3) the difference
            // is (3,4,0), so the distance is 5.
            return (this - other).Length;
        }

        public bool Equals(Point3D other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        public override bool Equals(object obj)
        {
            return obj is Point3D && Equals((Point3D)obj);
        }

        public override int GetHashCode()
        {
            // Different multipliers for Y and Z make permuted coordinates hash differently in most
            // cases.
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}", X, Y, Z);
        }
    }
}
