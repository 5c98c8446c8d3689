/*
 * Reads the top-level "CSerDoc" archive object, which holds one MatDataArchive record followed by
 * one GridMaterial. It also counts grid cells that have a positive thickness.
 */
using System.Linq;
using Materials.Legacy;
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Conversions
{
    [ArchiveClassName("CSerDoc")]
    internal sealed class ProjectArchive : ArchiveObject
    {
        private readonly MatDataArchive _matData;
        private readonly GridMaterial _grid;
        public ProjectArchive()
        {
            _matData = new MatDataArchive();
            _grid = new GridMaterial();
        }

        public MatDataArchive MatData => _matData;
        public GridMaterial Grid => _grid;

        public override void Deserialize(Archive archive)
        {
            base.Deserialize(archive);

            // Nested objects are read in stored order, material data before the grid.
            archive.ReadObject(MatData);
            archive.ReadObject(Grid);
        }

        /// <summary>
        /// Checks each cell between adjacent grid lines (one fewer than the line count per axis)
        /// and counts those with thickness above zero. For example, 4 X and 3 Y lines give 3×2
        /// cells, and with NumberOfColumns 3, cell (1,1) maps to index 4.
        /// </summary>
        public int CountThickCells()
        {
            int elemCount = 0;
            int loopCountX = Grid.XGridLines.Count - 1;
            int loopCountY = Grid.YGridLines.Count - 1;

            for (int yIndex = 0; yIndex < loopCountY; yIndex++)
            {
                for (int xIndex = 0; xIndex < loopCountX; xIndex++)
                {
                    int elementIndex = xIndex + yIndex * Grid.Elements.NumberOfColumns;
                    // An index past the end gives null, and that cell is not counted.
                    GridElement element = Grid.Elements.ElementAtOrDefault(elementIndex);
                    if (element != null && element.Thickness > 0)
                    {
                        elemCount++;
                    }
                }
            }
            return elemCount;
        }
    }
}
