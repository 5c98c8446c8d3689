using System.Globalization;

namespace ReportFormatting
{
    /// <summary>Fixed formats for numbers written into reports and the solver input.</summary>
    public enum NativeNumberFormat
    {
        G,
        F8_3,
        F9_3,
        F9_4,
        F10_3
    }

    /// <summary>
    /// Culture-invariant number text for reports and solver files; also the base of the report table
    /// sections, which format their values with it.
    /// </summary>
    public class NumberFormatter
    {
        /// <summary>
        /// Fn_m formats use m decimals ("F10_3" gives 12.500); G gives the shortest round-trip text.
        /// A null value gives "-".
        /// </summary>
        public static string Format(double? value, NativeNumberFormat format)
        {
            if (value == null)
            {
                return "-";
            }

            switch (format)
            {
                case NativeNumberFormat.F8_3:
                case NativeNumberFormat.F9_3:
                case NativeNumberFormat.F10_3:
                    return value.Value.ToString("F3", CultureInfo.InvariantCulture);
                case NativeNumberFormat.F9_4:
                    return value.Value.ToString("F4", CultureInfo.InvariantCulture);
                default:
                    return value.Value.ToString("G", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Solver input text: shortest invariant form (0.8, 1E-05); null gives "0".</summary>
        public static string FormatForSolver(double? value)
        {
            return (value ?? 0d).ToString("G", CultureInfo.InvariantCulture);
        }
    }
}
