using System.Globalization;

namespace MeldaZa.CoreAssets.Units.Formatters
{
    /// <summary>
    /// Rounds to a fixed number of decimals and then drops the trailing zeros, so 2.500 at
    /// precision 3 is shown as 2.5 and 3.000 as 3.
    /// </summary>
    public sealed class FixedZeroCuttingFloatingPointUnitValueFormatter : FloatingPointUnitValueFormatter
    {
        public FixedZeroCuttingFloatingPointUnitValueFormatter(int precision) : base(precision)
        {
        }

        public override string CreateDisplayValue(double value)
        {
            var text = base.CreateDisplayValue(value);
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            return text.Contains(separator) ? text.TrimEnd('0').TrimEnd(separator.ToCharArray()) : text;
        }
    }
}
