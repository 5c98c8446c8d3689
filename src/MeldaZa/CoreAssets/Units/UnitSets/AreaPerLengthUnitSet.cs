/*
 * Binds UnitSet to AreaPerLengthUnit, passing unit system and units straight to the base.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class AreaPerLengthUnitSet : UnitSet<AreaPerLengthUnit>
    {
        public AreaPerLengthUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
