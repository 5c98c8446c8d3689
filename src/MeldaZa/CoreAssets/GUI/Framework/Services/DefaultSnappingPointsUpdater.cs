/*
 * Refreshes a snapping provider's data, either from the main model or from grid lines.
 * UpdateModelSnappingPoints clears the provider and then pushes points, edges, additional key
 * points and reinforcement bar snap points, each prepared by the main model.
 * UpdateGridSnappingPoints changes only the grid snap edges and marks every grid line as an axis
 * segment that carries its label. Neither method keeps state, because the provider and the source
 * both arrive as arguments.
 */
using System.Collections.Generic;
using System.Linq;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public sealed class DefaultSnappingPointsUpdater : ISnappingPointsUpdater
    {
        public void UpdateModelSnappingPoints(ISnappingProvider snappingProvider, IMainModel mainModel)
        {
            ValidationHelper.IsNotNull(snappingProvider, nameof(snappingProvider), Component.GUI, "{D152A9E0-5B25-46EA-B13E-E64ADCDA327C}");
            ValidationHelper.IsNotNull(mainModel, nameof(mainModel), Component.GUI, "{B22590D2-4379-4B0E-ABB3-5708E2D91977}");

            // The provider is cleared before any of the model's sets are pushed. The meaning of
            // the false argument is left to the provider.
            snappingProvider.Clear(false);
            snappingProvider.UpdateSnapPoints(mainModel.PrepareAllModelSnapPoints());
            // Each model edge is copied into a new SnappingSegmentData. The copy keeps its start
            // point, end point and origin, plus links to the source polygon, shape, object and
            // segment that it came from.
            snappingProvider.UpdateSnapEdges(
                mainModel.PrepareAllModelEdges().Select(item => new SnappingSegmentData(item.StartPoint, item.EndPoint, item.SnapDataOrigin)
                {
                    SourcePolygon = item.SourcePolygon,
                    SourceShape = item.SourceShape,
                    SourceObject = item.SourceObject,
                    SourceSegment = item.SourceSegment,
                }));
            snappingProvider.UpdateAdditionalKeyPoints(mainModel.PrepareAllAdditionalKeyPoints());
            snappingProvider.UpdateReinforcementSnapPoints(mainModel.PrepareReinforcementBarSnapPoints());
        }

        public void UpdateGridSnappingPoints(ISnappingProvider snappingProvider, IEnumerable<GridLineDefinitionModel> gridLines)
        {
            ValidationHelper.IsNotNull(snappingProvider, nameof(snappingProvider), Component.Geometry, "{E2AE1CDB-C39D-4E04-AA25-670AC3A7ADEA}");
            ValidationHelper.IsNotNull(gridLines, nameof(gridLines), Component.Geometry, "{6255CEDB-5011-4E22-9D83-F2A9493879F3}");

            // An argument that is already an array is used as it is. Any other sequence is
            // materialized into an array once, here.
            var gridLinesArray = gridLines as GridLineDefinitionModel[] ?? gridLines.ToArray();
            snappingProvider.UpdateGridSnapEdges(gridLinesArray.Select(item => new SnappingSegmentData(item.GridLineData.LineSegment,
                SnapDataOrigin.Axis, item.Label)));
        }
    }
}
