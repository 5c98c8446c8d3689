
/*
 * Binds the generic unit set to MassPerLengthUnit; the constructor only forwards its arguments.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class MassPerLengthUnitSet : UnitSet<MassPerLengthUnit>
    {
        public MassPerLengthUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
            
        }
    }
}
