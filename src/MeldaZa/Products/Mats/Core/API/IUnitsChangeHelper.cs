using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// Converts the current project to another unit system or unit set.
    /// </summary>
    internal interface IUnitsChangeHelper
    {
        void ChangeUnits(UnitSystem unitSystem, MatsModelAttributes modelAttributes = null);

        void ChangeUnits();

        bool UpdateCameraPosition(UnitSystem unitSystem, MatsModelAttributes modelAttributes, string oldStructureDimUnitSymbol, IUnit oldUnit);
    }
}
