/*
 * Formats plain decimal numbers and reads them back. CreateBoundValue turns user text into
 * invariant round-trip text, or null when nothing parses. The string CreateDisplayValue parses
 * that text again and passes it to the double overload, which rounds with Round and then prints it
 * with a format built from Precision in the current culture. Precision is settable and read on
 * every call, so a change applies to the next value shown.
 */
using System;
using System.Globalization;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.Units.Formatters
{
    /// <summary>
    /// Shows values with a fixed number of decimals, for example 1.500 at precision 3.
    /// </summary>
    public class FloatingPointUnitValueFormatter : IUnitValueFormatter
    {
        public FloatingPointUnitValueFormatter(int precision)
        {
            Precision = precision;
        }

        public int Precision { get; set; }

        public virtual string CreateDisplayValue(double value)
        {
            return Round(value).ToString(Precision.AsFloatingPointFormat(), CultureInfo.CurrentCulture);
        }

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
            // The current culture, with group separators allowed, is tried first, and the
            // invariant culture is tried second.
            if (double.TryParse(text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value)
                || double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                // "R" gives text that parses back to the same double, so the string
                // CreateDisplayValue loses no digits.
                return value.ToString("R", CultureInfo.InvariantCulture);
            }

            return null;
        }

        public double Round(double value)
        {
            // The decimals are clamped to 0..15, the range Math.Round accepts, so a negative or
            // large Precision does not throw; at precision 0, -2.5 rounds to -3 because halves go
            // away from zero.
            return Math.Round(value, Math.Max(0, Math.Min(15, Precision)), MidpointRounding.AwayFromZero);
        }
    }
}
