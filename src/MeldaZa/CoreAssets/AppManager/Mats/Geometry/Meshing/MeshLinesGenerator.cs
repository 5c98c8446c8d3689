/*
 * Builds the X and Y grid lines of a mesh from a list of points. Each coordinate becomes a line,
 * and the lines are rounded, sorted and merged when neighbours lie within 0.001. Any gap wider
 * than the maximum spacing is then split into equal parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeshUtilities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing
{
    public static class MeshLinesGenerator
    {
        public static double RoundToFiveDecimals(double value) => Math.Round(value, 5);

        public static LineGrid Generate(List<MeldaZa.CoreAssets.Infrastructure.Data.Point> points, double maxSpacing)
        {
            maxSpacing = RoundToFiveDecimals(maxSpacing);
            LineGrid grid = new LineGrid(points.Count + 1);
            points.ForEach(p => { grid.LinesX.Add(p.X); grid.LinesY.Add(p.Y); });

            for (int i = 0; i < grid.LinesX.Count; i++) grid.LinesX[i] = CoordinateRounding.RoundToTenDecimals(grid.LinesX[i]);
            for (int i = 0; i < grid.LinesY.Count; i++) grid.LinesY[i] = CoordinateRounding.RoundToTenDecimals(grid.LinesY[i]);

            grid.LinesX.Sort();
            grid.LinesY.Sort();

            grid.LinesX.RemoveAdjacentDuplicates((first, second) => Math.Abs(first - second) <= 0.001);
            grid.LinesY.RemoveAdjacentDuplicates((first, second) => Math.Abs(first - second) <= 0.001);

            Subdivide(grid.LinesX, maxSpacing);
            Subdivide(grid.LinesY, maxSpacing);

            return grid;
        }

        private static void Subdivide(List<double> lines, double maxSpacing)
        {
            // Walks the pairs from the top down, so lines inserted between index-1 and index are
            // never revisited and never shift a pair still to be checked.
            for (int index = lines.Count - 1; index >= 1; index--)
            {
                double upper = lines[index], lower = lines[index - 1];
                double distance = Math.Abs(upper - lower);
                if (distance - maxSpacing > 0.0001)
                {
                    // For a gap of 5 and a spacing of 2, count = ceil(2.5) - 1 = 2 and step = 5/3,
                    // which inserts lines at about 1.6667 and 3.3333. Gaps that exceed the spacing
                    // by 0.0001 or less stay whole.
                    int count = (int)Math.Ceiling(distance / maxSpacing) - 1;
                    double step = distance / (count + 1);
                    lines.InsertRange(index, Enumerable.Range(1, count).Select(k => lower + k * step));
                    for (int i = 0; i < lines.Count; i++) lines[i] = CoordinateRounding.RoundToTenDecimals(lines[i]);
                }
            }
        }
    }
}
