using System;

namespace MeldaZa.CoreAssets.Infrastructure.Data
{
    /// <summary>
    /// An axis-aligned rectangle in the plane of the slab.
    /// </summary>
    public struct Rect
    {
        /// <summary>The rectangle spanned by two opposite corners, given in any order.</summary>
        public Rect(Point point1, Point point2)
        {
            X = Math.Min(point1.X, point2.X);
            Y = Math.Min(point1.Y, point2.Y);
            Width = Math.Abs(point2.X - point1.X);
            Height = Math.Abs(point2.Y - point1.Y);
        }

        public double X { get; }

        public double Y { get; }

        public double Width { get; }

        public double Height { get; }

        public double Left => X;

        public double Top => Y;

        public double Right => X + Width;

        public double Bottom => Y + Height;

        /// <summary>True when the rectangles overlap or touch; the borders belong to the rectangles.</summary>
        public bool IntersectsWith(Rect rect)
        {
            return rect.Left <= Right && rect.Right >= Left && rect.Top <= Bottom && rect.Bottom >= Top;
        }
    }
}
