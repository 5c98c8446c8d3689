using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Units.Formatters
{
    /// <summary>
    /// Shows values in feet as feet, inches and an inch fraction, for example 5' 3 1/8". The
    /// precision is the denominator of the smallest fraction (2, 4, 8, 16, 32).
    /// </summary>
    public sealed class FootUnitValueFormatter : IUnitValueFormatter
    {
        public FootUnitValueFormatter(int precision)
        {
            Precision = precision;
        }

        public int Precision { get; set; }

        public string CreateDisplayValue(double value)
        {
            return UnitParsingHelper.ConvertFeetFromDoubleToString(value, Precision);
        }

        /// <summary>
        /// Feet-and-inch text is read as feet; a plain number is taken as feet too.
        /// </summary>
        public string CreateDisplayValue(string value)
        {
            var bound = CreateBoundValue(value);
            return bound == null ? value : CreateDisplayValue(double.Parse(bound, CultureInfo.InvariantCulture));
        }

        public string CreateBoundValue(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            double value;
            if (UnitParsingHelper.IsRepresentingFeetUnit(text))
            {
                value = UnitParsingHelper.ConvertFeetFromStringToDouble(text);
            }
            else if (!double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value)
                     && !double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return null;
            }

            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>Rounds the feet to the nearest 1/Precision inch.</summary>
        public double Round(double value)
        {
            var steps = 12.0 * Math.Max(1, Precision);
            return Math.Round(value * steps, MidpointRounding.AwayFromZero) / steps;
        }
    }
}
