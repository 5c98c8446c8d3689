using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Units.Formatters;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// The project the editing tools work on: its model, snapping modes and units.
    /// </summary>
    public interface IProjectContext
    {
        IMainModel MainModel { get; }

        SnappingModes SnappingModes { get; }

        IUnitValueFormatter GeometryDimensionUnitValueFormatter { get; }

        string GeometryDimensionUnitSymbol { get; }

        string AngleUnitSymbol { get; }
    }
}
