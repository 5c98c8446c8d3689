/*
 * Binds UnitSet to MomentUnit, passing unit system and units straight through.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class MomentUnitSet : UnitSet<MomentUnit>
    {
        public MomentUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
