/*
 * Binds UnitSet to MomentPerAngleUnit, passing unit system and units straight to the base.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class MomentPerAngleUnitSet : UnitSet<MomentPerAngleUnit>
    {
        public MomentPerAngleUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
