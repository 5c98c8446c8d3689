using System;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Misc
{
    /// <summary>
    /// A line in general form A*x + B*y + C = 0, through two points.
    /// </summary>
    public sealed class GeneralLineEquation
    {
        private const double Epsilon = 1e-9;

        public GeneralLineEquation(Point firstPoint, Point secondPoint)
            : this(firstPoint.Y - secondPoint.Y, secondPoint.X - firstPoint.X, firstPoint.X * secondPoint.Y - secondPoint.X * firstPoint.Y)
        {
        }

        private GeneralLineEquation(double a, double b, double c)
        {
            A = a;
            B = b;
            C = c;
        }

        /// <summary>Gets the line y = 0.</summary>
        public static GeneralLineEquation XAxis => new GeneralLineEquation(0, 1, 0);

        /// <summary>Gets the line x = 0.</summary>
        public static GeneralLineEquation YAxis => new GeneralLineEquation(1, 0, 0);

        public double A { get; }

        public double B { get; }

        public double C { get; }

        /// <summary>Gets the slope dy/dx; infinite for a vertical line.</summary>
        public double Tangent => B == 0 ? double.PositiveInfinity : -A / B;

        public double CalculateX(double y) => -(B * y + C) / A;

        public double CalculateY(double x) => -(A * x + C) / B;

        /// <summary>Distance of the point from the line.</summary>
        public double Distance(Point point) => Math.Abs(A * point.X + B * point.Y + C) / Math.Sqrt(A * A + B * B);

        /// <summary>
        /// Whether both lines have the same direction; with <paramref name="sameLine"/> they must also coincide.
        /// </summary>
        public bool IsParallelTo(GeneralLineEquation other, bool sameLine)
        {
            var n1 = Math.Sqrt(A * A + B * B);
            var n2 = Math.Sqrt(other.A * other.A + other.B * other.B);
            if (Math.Abs(A * other.B - other.A * B) / (n1 * n2) > Epsilon)
                return false;
            if (!sameLine)
                return true;
            // Same direction; compare the signed distances from the origin along the same normal.
            var sign = A * other.A + B * other.B < 0 ? -1 : 1;
            return Math.Abs(C / n1 - sign * other.C / n2) <= Epsilon * Math.Max(1, Math.Abs(C / n1));
        }

        /// <summary>The line through the point, perpendicular to this one.</summary>
        public GeneralLineEquation Normal(Point point) => new GeneralLineEquation(B, -A, A * point.Y - B * point.X);

        /// <summary>The crossing point of two lines; null for parallel lines.</summary>
        public Point? Intersection(GeneralLineEquation other)
        {
            var det = A * other.B - other.A * B;
            if (Math.Abs(det) < Epsilon * Math.Sqrt((A * A + B * B) * (other.A * other.A + other.B * other.B)))
                return null;
            return new Point((B * other.C - other.B * C) / det, (other.A * C - A * other.C) / det);
        }
    }
}
