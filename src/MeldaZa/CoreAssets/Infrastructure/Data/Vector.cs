using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Data
{
    /// <summary>
    /// A direction and length in the plane of the slab.
    /// </summary>
    public struct Vector
    {
        public Vector(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Length
        {
            get { return Math.Sqrt((X * X) + (Y * Y)); }
        }

        /// <summary>The dot product.</summary>
        public static double operator *(Vector vector1, Vector vector2)
        {
            return (vector1.X * vector2.X) + (vector1.Y * vector2.Y);
        }

        public static Vector operator *(Vector vector, double scalar)
        {
            return new Vector(vector.X * scalar, vector.Y * scalar);
        }

        public static Vector operator *(double scalar, Vector vector)
        {
            return vector * scalar;
        }

        public static Vector operator /(Vector vector, double scalar)
        {
            return new Vector(vector.X / scalar, vector.Y / scalar);
        }

        public static Vector operator +(Vector vector1, Vector vector2)
        {
            return new Vector(vector1.X + vector2.X, vector1.Y + vector2.Y);
        }

        public static Vector operator -(Vector vector1, Vector vector2)
        {
            return new Vector(vector1.X - vector2.X, vector1.Y - vector2.Y);
        }

        public static Vector operator -(Vector vector)
        {
            return new Vector(-vector.X, -vector.Y);
        }

        /// <summary>
        /// The z component of the cross product: positive when <paramref name="vector2"/> turns
        /// counterclockwise from <paramref name="vector1"/>.
        /// </summary>
        public static double CrossProduct(Vector vector1, Vector vector2)
        {
            return (vector1.X * vector2.Y) - (vector1.Y * vector2.X);
        }

        /// <summary>The point the vector reaches from the origin.</summary>
        public Point ToPoint()
        {
            return new Point(X, Y);
        }

        /// <summary>Scales the vector to length one; a zero vector stays zero.</summary>
        public void Normalize()
        {
            var length = Length;
            if (length > 0.0)
            {
                X /= length;
                Y /= length;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}, {1}", X, Y);
        }
    }
}
