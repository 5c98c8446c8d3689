using System;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Data
{
    /// <summary>
    /// Helpers for writing the data types as text.
    /// </summary>
    internal static class FormattingHelper
    {
        /// <summary>
        /// The character between the numbers of a list: a semicolon where the culture writes
        /// decimals with a comma, else a comma.
        /// </summary>
        public static char GetNumericListSeparator(IFormatProvider provider)
        {
            var numberFormat = NumberFormatInfo.GetInstance(provider);
            var separator = numberFormat.NumberDecimalSeparator;
            return separator.Length > 0 && separator[0] == ',' ? ';' : ',';
        }
    }
}
