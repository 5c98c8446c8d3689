namespace MeldaZa.CoreAssets.Units.UnitSets
{
    /// <summary>
    /// Converts a value between two units given as <see cref="IUnit"/>.
    /// </summary>
    public interface IGenericUnitConverter
    {
        double Convert(IUnit fromUnit, IUnit targetUnit, double value);
    }
}
