using System.Globalization;

namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    /// <summary>
    /// Use axtension methods to avoid violating the Lelse Of Demeter.
    /// </summary>
    public static class BasicExtensions
    {
        /// <summary>
        /// Defines a floating point format, based on the specified value.
        /// </summary>
        /// <param name="value">A number representing a precision used within a flotaing point.</param>
        public static string AsFloatingPointFormat(this int value)
        {
            // Invariant culture keeps the digits free of local symbols: 3 gives "F3", a
            // three-decimal fixed-point format.
            return "F" + value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
