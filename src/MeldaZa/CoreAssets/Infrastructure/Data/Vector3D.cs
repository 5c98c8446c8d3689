/*
 * A mutable 3D vector with arithmetic, dot and cross products and in-place normalising, used with
 * Point3D for directions and offsets. Dividing by a zero scalar does not throw, because IEEE
 * doubles yield infinities or NaN instead. Equality and hashing compare the components exactly.
 */
using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Data
{
    /// <summary>
    /// A direction and length in model space.
    /// </summary>
    public struct Vector3D : IEquatable<Vector3D>
    {
        /// <summary>
        /// These are the unit axes of a right-handed system: Cross(AxisX, AxisY) gives AxisZ.
        /// </summary>
        public static readonly Vector3D AxisX = new Vector3D(1.0, 0.0, 0.0);

        public static readonly Vector3D AxisY = new Vector3D(0.0, 1.0, 0.0);

        public static readonly Vector3D AxisZ = new Vector3D(0.0, 0.0, 1.0);

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Points from 'from' to 'to': from (1,1,0) to (4,5,0) it gives (3,4,0), whose Length is 5.
        /// </summary>
        public Vector3D(Point3D from, Point3D to) : this(to.X - from.X, to.Y - from.Y, to.Z - from.Z)
        {
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double Length
        {
            get { return Math.Sqrt((X * X) + (Y * Y) + (Z * Z)); }
        }

        public static Vector3D operator +(Vector3D vector1, Vector3D vector2)
        {
            return new Vector3D(vector1.X + vector2.X, vector1.Y + vector2.Y, vector1.Z + vector2.Z);
        }

        /// <summary>
        /// Delegates to Subtract, so both give the same result.
        /// </summary>
        public static Vector3D operator -(Vector3D vector1, Vector3D vector2)
        {
            return Subtract(vector1, vector2);
        }

        public static Vector3D operator -(Vector3D vector)
        {
            return new Vector3D(-vector.X, -vector.Y, -vector.Z);
        }

        public static Vector3D operator *(Vector3D vector, double scalar)
        {
            return new Vector3D(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        }

        /// <summary>
        /// Lets the scalar come first by reusing the overload that takes the vector first.
        /// </summary>
        public static Vector3D operator *(double scalar, Vector3D vector)
        {
            return vector * scalar;
        }

        public static Vector3D operator /(Vector3D vector, double scalar)
        {
            return new Vector3D(vector.X / scalar, vector.Y / scalar, vector.Z / scalar);
        }

        public static bool operator ==(Vector3D vector1, Vector3D vector2)
        {
            return vector1.Equals(vector2);
        }

        public static bool operator !=(Vector3D vector1, Vector3D vector2)
        {
            return !vector1.Equals(vector2);
        }

        public static Vector3D Subtract(Vector3D vector1, Vector3D vector2)
        {
            return new Vector3D(vector1.X - vector2.X, vector1.Y - vector2.Y, vector1.Z - vector2.Z);
        }

        /// <summary>
        /// The right-handed cross product is perpendicular to both inputs. For AxisX and AxisY the
        /// terms are (0*0-0*1, 0*0-1*0, 1*1-0*0) = (0,0,1). Swapping the arguments negates the
        /// result, and parallel inputs give the zero vector.
        /// </summary>
        public static Vector3D Cross(Vector3D vector1, Vector3D vector2)
        {
            return new Vector3D(
                (vector1.Y * vector2.Z) - (vector1.Z * vector2.Y),
                (vector1.Z * vector2.X) - (vector1.X * vector2.Z),
                (vector1.X * vector2.Y) - (vector1.Y * vector2.X));
        }

        /// <summary>
        /// Gives zero for perpendicular vectors; for unit vectors it is the cosine of the angle
        /// between them.
        /// </summary>
        public static double Dot(Vector3D vector1, Vector3D vector2)
        {
            return (vector1.X * vector2.X) + (vector1.Y * vector2.Y) + (vector1.Z * vector2.Z);
        }

        /// <summary>Scales the vector to length one; a zero vector stays zero.</summary>
        public void Normalize()
        {
            // Length is read once, before any component changes. For (3,0,4) it is 5, which gives
            // (0.6,0,0.8).
            var length = Length;
            if (length > 0.0)
            {
                X /= length;
                Y /= length;
                Z /= length;
            }
        }

        /// <summary>
        /// The comparison is exact, so a normalised vector can differ from an axis constant in its
        /// last bits.
        /// </summary>
        public bool Equals(Vector3D other)
        {
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3D && Equals((Vector3D)obj);
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}, {1}, {2}", X, Y, Z);
        }
    }
}
