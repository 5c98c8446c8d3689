using MeldaZa.CoreAssets.Infrastructure.Data;

namespace GeometryEquations
{
    /// <summary>
    /// A line in slope form y = A*x + B, through two points.
    /// </summary>
    public sealed class LineEquation
    {
        public LineEquation(Point first, Point second)
            : this((second.Y - first.Y) / (second.X - first.X), first)
        {
        }

        private LineEquation(double a, Point point)
        {
            A = a;
            B = point.Y - a * point.X;
        }

        /// <summary>Gets the slope.</summary>
        public double A { get; }

        /// <summary>Gets the value at x = 0.</summary>
        public double B { get; }

        /// <summary>The line through the point with the perpendicular slope.</summary>
        public LineEquation GetPerpendicularLineEquation(Point point) => new LineEquation(-1 / A, point);

        /// <summary>The point of the line at x.</summary>
        public Point CalculateY(double x) => new Point(x, A * x + B);
    }
}
