
/*
 * Binds the generic unit set to AngleUnit; the constructor only forwards to UnitSet.
 */
namespace MeldaZa.CoreAssets.Units.UnitSets
{
    public sealed class AngleUnitSet : UnitSet<AngleUnit>
    {
        public AngleUnitSet(UnitSystem unitSystem, params IUnit[] units) : base(unitSystem, units)
        {
            
        }
    }
}
