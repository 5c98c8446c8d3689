/*
 * Holds a mesh grid's X and Y line coordinates in two lists preallocated to the given capacity;
 * callers fill and change them in place.
 */
using System.Collections.Generic;

namespace MeshUtilities
{
    public sealed class LineGrid
    {
        private readonly List<double> linesX;
        private readonly List<double> linesY;

        public LineGrid(int count)
        {
            linesY = new List<double>(count);
            linesX = new List<double>(count);
        }

        public List<double> LinesX => linesX;
        public List<double> LinesY => linesY;
        public int CountX => LinesX.Count;
        public int CountY => LinesY.Count;
    }
}
