using System;
using System.Collections.Generic;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Tools
{
    /// <summary>
    /// The snap searches the snapping providers of the editors share: the nearest point of a list
    /// sorted with <see cref="PointComparer"/>, and the nearest node of a regular grid.
    /// </summary>
    public abstract class EyeshotSnappingProviderBase
    {
        /// <summary>
        /// Orders points by X, then Y (the order <see cref="PerformSnap(List{Point3D}, Point2D, double)"/> expects).
        /// </summary>
        public static IComparer<Point3D> PointComparer { get; } = Comparer<Point3D>.Create((a, b) =>
        {
            var result = a.X.CompareTo(b.X);
            return result != 0 ? result : a.Y.CompareTo(b.Y);
        });

        /// <summary>
        /// The point of the sorted list nearest to <paramref name="point"/> within <paramref name="distance"/>
        /// (null when none); only the X range [x - distance, x + distance] of the list is searched.
        /// </summary>
        public static Point3D PerformSnap(List<Point3D> sortedPoints, Point2D point, double distance)
        {
            if (sortedPoints == null || point == null || sortedPoints.Count == 0 || distance < 0)
            {
                return null;
            }

            var start = LowerBound(sortedPoints, point.X - distance);
            Point3D best = null;
            var bestDistance = distance;
            for (var i = start; i < sortedPoints.Count && sortedPoints[i].X <= point.X + distance; i++)
            {
                var candidate = sortedPoints[i];
                var dx = candidate.X - point.X;
                var dy = candidate.Y - point.Y;
                var d = Math.Sqrt(dx * dx + dy * dy);
                if (d <= bestDistance)
                {
                    best = candidate;
                    bestDistance = d;
                }
            }

            return best;
        }

        /// <summary>
        /// The node of the grid (spacings from the origin) nearest to <paramref name="point"/>, when it is
        /// within <paramref name="distance"/> (null otherwise, or for a non-positive spacing).
        /// </summary>
        public static Point3D PerformSnap(Point2D point, double spacingX, double spacingY, double distance)
        {
            if (point == null || spacingX <= 0 || spacingY <= 0)
            {
                return null;
            }

            var node = new Point3D(Math.Round(point.X / spacingX) * spacingX, Math.Round(point.Y / spacingY) * spacingY);
            var dx = node.X - point.X;
            var dy = node.Y - point.Y;
            return Math.Sqrt(dx * dx + dy * dy) <= distance ? node : null;
        }

        private static int LowerBound(List<Point3D> sortedPoints, double x)
        {
            int low = 0, high = sortedPoints.Count;
            while (low < high)
            {
                var middle = (low + high) / 2;
                if (sortedPoints[middle].X < x)
                {
                    low = middle + 1;
                }
                else
                {
                    high = middle;
                }
            }

            return low;
        }
    }
}
