using System.Collections.Generic;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface ISnappingPointsUpdater
    {
        void UpdateModelSnappingPoints(ISnappingProvider snappingProvider, IMainModel mainModel);

        void UpdateGridSnappingPoints(ISnappingProvider snappingProvider, IEnumerable<GridLineDefinitionModel> gridLines);
    }
}
