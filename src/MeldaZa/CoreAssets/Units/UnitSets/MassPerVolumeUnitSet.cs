/*
 * Binds UnitSet to MassPerVolumeUnit, passing unit system and units straight to the base.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class MassPerVolumeUnitSet : UnitSet<MassPerVolumeUnit>
    {
        public MassPerVolumeUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
