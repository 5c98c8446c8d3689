using System;
using System.Collections.Generic;
using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    public static class ParametersHelper
    {
        
        /// <summary>
        /// Swaps values of types that implement IComparable.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item1">If value is greater than value2 values are swapped otherwise ther are left Unchanged.</param>
        /// <param name="item2"></param>
        /// <remarks>The variables are not checked for null</remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#")]
        public static void Swap<T>(ref T item1, ref T item2)
        {
            // The two values are always exchanged. No comparison is made and no constraint is
            // placed on T.
            T rnd = item1;
            item1 = item2;
            item2 = rnd;
        }

        public static bool TryParseNumberList(this string value, out List<double> values)
        {
            // The list separator must differ from the decimal mark. Under a comma-decimal culture,
            // "1,5;2,25" gives 1.5 and 2.25. Otherwise the list is separated by commas, as in
            // "1.5,2.25".
            char separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," ? ';' : ',';
            values = new List<double>();
            // Null, empty or whitespace-only input counts as success and yields an empty list.
            if (string.IsNullOrWhiteSpace(value))
            { return true; }

            // Empty items are skipped, so "1,,2" and a trailing separator still parse to two
            // numbers.
            foreach (string item in value.Split(new string[] { separator.ToString() }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Parsing uses the current culture. A single bad item makes the whole call fail
                // and sets values to null.
                if (double.TryParse(item.Trim(), out double number)) values.Add(number);
                else
                {
                    values = null;
                    return false;
                }
            }
            return true;
        }
    }
}
