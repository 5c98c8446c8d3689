using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.Geometry.Data
{
    /// <summary>
    /// A circle by its center and radius.
    /// </summary>
    public sealed class CircleData
    {
        public CircleData(Point center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public Point Center { get; }

        public double Radius { get; }
    }
}
