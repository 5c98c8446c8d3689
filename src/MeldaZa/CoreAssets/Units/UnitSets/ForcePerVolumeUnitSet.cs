/*
 * Binds UnitSet to ForcePerVolumeUnit, passing unit system and units straight to the base.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class ForcePerVolumeUnitSet : UnitSet<ForcePerVolumeUnit>
    {
        public ForcePerVolumeUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
        }
    }
}
