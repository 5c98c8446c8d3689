/*
 * Builds the parameter object that initializes precise input from a
 * PrepareInitializeInputParametersData bundle, and turns a precise-input change event back into a
 * 3D point. Most values are copied straight across, with a few renamed. The workspace bounds are
 * split into four separate limits. The length formatter and the unit symbols come from the
 * optional project context. The two methods share no state and can be called in any order.
 */
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Units.Formatters;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers
{
    public static class PreciseInputProviderParametersHelper
    {
        public static PreciseInputParameters PrepareInitializeInputParameters(PrepareInitializeInputParametersData prepareInitializeInputParametersData)
        {
            // The argument is checked before any of its members are read, so a null bundle is
            // rejected here instead of failing partway through the copy.
            ValidationHelper.IsNotNull(prepareInitializeInputParametersData, "prepareInitializeInputParametersData", Component.GUIFramework, "{94AA8C36-5E7F-4671-965A-AD9003990769}");

            // A missing visual coordinate is passed on as null. A present coordinate is converted
            // to 2D with PointsConverter.ToPoint2D.
            Point? coordinate = prepareInitializeInputParametersData.VisualCoordinate == null ? null : PointsConverter.ToPoint2D(prepareInitializeInputParametersData.VisualCoordinate.Value);
            // With no ProjectContext, the formatter and both unit symbols below all become null
            // together; otherwise each one is read from the same context object.
            IUnitValueFormatter geometryDimensionUnitValueFormatter = prepareInitializeInputParametersData.ProjectContext == null ? null : prepareInitializeInputParametersData.ProjectContext.GeometryDimensionUnitValueFormatter;
            string geometryDimensionUnitSymbol = prepareInitializeInputParametersData.ProjectContext == null ? null : prepareInitializeInputParametersData.ProjectContext.GeometryDimensionUnitSymbol;
            string angleUnitSymbol = prepareInitializeInputParametersData.ProjectContext == null ? null : prepareInitializeInputParametersData.ProjectContext.AngleUnitSymbol;

            // WorkspaceSize is split into MinX, MinY, MaxX and MaxY, and several inputs are
            // renamed on the way: Angle becomes ConstantAngle, CoordinateValidator becomes
            // ValidationProvider, and the Is*SystemEnabled flags become IsGlobal, IsLocal and
            // IsPolarEnabled.
            return new PreciseInputParameters
                   {
                       OwnerControl = prepareInitializeInputParametersData.OwnerControl,
                       MinX = prepareInitializeInputParametersData.WorkspaceSize.MinX,
                       MinY = prepareInitializeInputParametersData.WorkspaceSize.MinY,
                       MaxX = prepareInitializeInputParametersData.WorkspaceSize.MaxX,
                       MaxY = prepareInitializeInputParametersData.WorkspaceSize.MaxY,
                       ValidationProvider = prepareInitializeInputParametersData.CoordinateValidator,                       
                       Coordinate = coordinate,
                       EnableXCoordinate = prepareInitializeInputParametersData.EnableXCoordinate,
                       EnableYCoordinate = prepareInitializeInputParametersData.EnableYCoordinate,
                       ResetCurrentValues = prepareInitializeInputParametersData.ResetCurrentValues,
                       Message = prepareInitializeInputParametersData.Message,
                       IsGlobalEnabled = prepareInitializeInputParametersData.IsGlobalSystemEnabled,
                       IsLocalEnabled = prepareInitializeInputParametersData.IsLocalSystemEnabled,
                       IsPolarEnabled = prepareInitializeInputParametersData.IsPolarSystemEnabled,
                       CloseAfterInsert = prepareInitializeInputParametersData.CloseAfterInsert,
                       IsInsertButtonEnabled = prepareInitializeInputParametersData.IsInsertButtonEnabled,
                       IsInitialCoordinate = prepareInitializeInputParametersData.IsInitialCoordinate,
                       RelativeCoordinate = prepareInitializeInputParametersData.RelativeCoordinate,
                       ConstantAngle = prepareInitializeInputParametersData.Angle,
                       MoveMode = prepareInitializeInputParametersData.MoveMode,                       
                       LengthUnitValueFormatter = geometryDimensionUnitValueFormatter,
                       LengthUnitSymbol = geometryDimensionUnitSymbol,
                       AngleUnitSymbol = angleUnitSymbol,
                       EnabledPreciseInputSwitches = prepareInitializeInputParametersData.EnabledPreciseInputSwitches
                   };
        }

        /// <summary>
        /// Unlike PrepareInitializeInputParameters, a null argument does not go through validation
        /// here; the method just returns null, so callers must handle a missing point.
        /// </summary>
        public static Point3D? ParseInputPoint(PreciseInputChangedEventArgs preciseInputChangedEventArgs)
        {
            if (preciseInputChangedEventArgs == null)
                return null;

            // The event carries a 2D point, and PointsConverter.ToPoint3D turns it back into the
            // 3D form used by the caller.
            return PointsConverter.ToPoint3D(preciseInputChangedEventArgs.Point);
        }
    }
}
