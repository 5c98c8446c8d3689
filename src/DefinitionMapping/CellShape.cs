/*
 * Groups cells into a shape, copying them into its own list at construction so later changes to
 * the source sequence don't affect it.
 */
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using System.Collections.Generic;
using System.Linq;

namespace DefinitionMapping
{
    internal sealed class CellShape
    {
        private readonly List<Cell> _cells;

        public List<Cell> Cells => _cells;

        public CellShape(IEnumerable<Cell> cells)
        {
            _cells = cells.ToList();
        }
    }
}
