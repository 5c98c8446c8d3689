namespace MeldaZa.CoreAssets.Units.Formatters
{
    /// <summary>
    /// Always shows exactly <see cref="IUnitValueFormatter.Precision"/> decimals, trailing zeros
    /// included, for example 2.5000 at precision 4.
    /// </summary>
    public sealed class FixedFloatingPointUnitValueFormatter : FloatingPointUnitValueFormatter
    {
        public FixedFloatingPointUnitValueFormatter(int precision) : base(precision)
        {
        }
    }
}
