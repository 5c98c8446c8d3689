/*
 * Reports every value as valid without reading any argument, and creates a new result on each
 * call.
 */
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.Localization;

namespace MeldaZa.CoreAssets.Units.Validation
{
    public sealed class PositiveValidator : IValidator
    {
        public ValidationResult Validate(IUnitValueFormatter unitValueFormatter, double value, string unitSymbol)
        {
            return new ValidationResult(true);
        }
    }
}
