/*
 * Binds UnitSet to MomentPerLengthUnit, passing unit system and units straight to the base.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class MomentPerLengthUnitSet : UnitSet<MomentPerLengthUnit>
    {
        public MomentPerLengthUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
