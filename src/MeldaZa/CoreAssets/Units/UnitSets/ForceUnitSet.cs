/*
 * Binds UnitSet to ForceUnit, passing unit system and units straight through.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class ForceUnitSet : UnitSet<ForceUnit>
    {
        public ForceUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
