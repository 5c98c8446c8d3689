
/*
 * Binds the generic unit set to DensityAndUnitWeightUnit, passing the system and units straight to
 * UnitSet.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class DensityAndUnitWeightUnitSet : UnitSet<DensityAndUnitWeightUnit>
    {
        public DensityAndUnitWeightUnitSet(UnitSystem unitSystem, params IUnit[] unitSetElements) : base(unitSystem, unitSetElements)
        {
        }
    }
}
