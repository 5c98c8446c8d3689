using MeldaZa.CoreAssets.Units.Formatters;

namespace MeldaZa.CoreAssets.Units.Validation
{
    /// <summary>
    /// Checks a value of a unit; messages show values through the formatter and the symbol.
    /// </summary>
    public interface IValidator
    {
        ValidationResult Validate(IUnitValueFormatter unitValueFormatter, double value, string unitSymbol);
    }
}
