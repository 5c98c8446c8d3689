/*
 * Refreshes a snapping provider's targets, either from the whole main model or from a set of grid
 * line definitions on their own.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface ISnappingPointsUpdater
    {
        void UpdateModelSnappingPoints(ISnappingProvider snappingProvider, IMainModel mainModel);

        void UpdateGridSnappingPoints(ISnappingProvider snappingProvider, IEnumerable<GridLineDefinitionModel> gridLines);
    }
}
