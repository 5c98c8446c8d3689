namespace MeldaZa.CoreAssets.Units.Formatters
{
    /// <summary>
    /// Turns values of a unit into the text shown to the user and back.
    /// </summary>
    public interface IUnitValueFormatter
    {
        /// <summary>
        /// The number of decimals, or for feet and inches the denominator of the smallest inch
        /// fraction.
        /// </summary>
        int Precision { get; set; }

        /// <summary>The text shown for the value.</summary>
        string CreateDisplayValue(double value);

        /// <summary>The text shown for a value given as text; text that is no number stays as it is.</summary>
        string CreateDisplayValue(string value);

        /// <summary>
        /// The number in the user's text as invariant text, or null when the text holds no
        /// number in this formatter's notation.
        /// </summary>
        string CreateBoundValue(string text);

        /// <summary>The value rounded to what the display shows.</summary>
        double Round(double value);
    }
}
