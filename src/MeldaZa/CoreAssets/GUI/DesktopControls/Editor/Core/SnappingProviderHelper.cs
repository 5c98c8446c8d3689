using System;
using System.Collections.Generic;
using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using DataPoint3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Snap searches over model points (outline vertices) kept sorted by X, then Y.
    /// </summary>
    public static class SnappingProviderHelper
    {
        /// <summary>
        /// The point of the sorted list nearest to <paramref name="point"/> within <paramref name="distance"/>
        /// (null when none); only the X range [x - distance, x + distance] of the list is searched.
        /// </summary>
        public static DataPoint3D? FindPointOnAnyRouting(List<DataPoint3D> sortedPoints, DataPoint3D point, double distance) =>
            FindNearest(sortedPoints?.Count ?? 0, i => sortedPoints[i].X, i => sortedPoints[i].Y, point, distance);

        /// <summary>
        /// The point of the sorted list nearest to <paramref name="point"/> within <paramref name="distance"/> (null when none).
        /// </summary>
        public static DataPoint3D? FindPointOnAnyRouting(List<DataPoint> sortedPoints, DataPoint3D point, double distance) =>
            FindNearest(sortedPoints?.Count ?? 0, i => sortedPoints[i].X, i => sortedPoints[i].Y, point, distance);

        private static DataPoint3D? FindNearest(int count, Func<int, double> x, Func<int, double> y, DataPoint3D point, double distance)
        {
            if (count == 0 || distance < 0)
            {
                return null;
            }

            int low = 0, high = count;
            while (low < high)
            {
                var middle = (low + high) / 2;
                if (x(middle) < point.X - distance)
                {
                    low = middle + 1;
                }
                else
                {
                    high = middle;
                }
            }

            DataPoint3D? best = null;
            var bestDistance = distance;
            for (var i = low; i < count && x(i) <= point.X + distance; i++)
            {
                var dx = x(i) - point.X;
                var dy = y(i) - point.Y;
                var d = Math.Sqrt(dx * dx + dy * dy);
                if (d <= bestDistance)
                {
                    best = new DataPoint3D(x(i), y(i));
                    bestDistance = d;
                }
            }

            return best;
        }
    }
}
