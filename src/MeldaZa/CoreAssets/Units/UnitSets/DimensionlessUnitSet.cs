/*
 * Binds UnitSet to DimensionlessUnit, passing unit system and units straight to the base.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class DimensionlessUnitSet : UnitSet<DimensionlessUnit>
    {
        public DimensionlessUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
