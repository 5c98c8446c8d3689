using System;

namespace GeometryUtilities
{
    /// <summary>
    ///     Rounds a double to a number of significant digits.
    ///     Uses precomputed decimal powers of ten as scaling factors where the value fits into a decimal.
    /// </summary>
    internal static class SignificantRounding
    {
        // Precompute the decimals used for the scaling factor since they are constants
        private static readonly Decimal[] ScaleFactors;
        private const Int32 MaxExponent = 28;

        static SignificantRounding()
        {
            // Index MaxExponent + k holds 10^k for k in [-28, 28].
            ScaleFactors = new Decimal[2*MaxExponent + 1];

            // Array index of ScaleFactors[28] is 1.
            ScaleFactors[MaxExponent] = Decimal.One;
            var positivePower = Decimal.One;
            var negativePower = Decimal.One;
            for (var i = 1; i <= MaxExponent; i++)
            {
                // Fill up array for the positive scale factors.
                positivePower *= 10;
                ScaleFactors[i + MaxExponent] = positivePower;

                // Fill up array for the negative scale factors.
                negativePower /= 10;
                ScaleFactors[MaxExponent - i] = negativePower;
            }
        }

        /// <summary>
        ///     Round a double to the specified number of significant digits.
        /// </summary>
        /// <param name="value">Original unrounded double</param>
        /// <param name="digits">The number of significant digits to round to.</param>
        /// <returns>Rounded double.</returns>
        public static double RoundSignificant(double value, int digits)
        {
            // The value is returned unchanged if it is 0, NaN, or Infinity
            if ((value == 0) || double.IsNaN(value) || double.IsInfinity(value))
            {
                return value;
            }

            // log10 is negative for numbers less than 1.0
            var c = (int) Math.Floor(Math.Log10(Math.Abs(value))) + 1;

            // c is the number of digits required to the left of the decimal place.
            // If the scaled value fits into a decimal, the decimal scale factor is used;
            // otherwise the rounding is done with doubles.

            double d;
            // Decimal is used only while value / 10^c, rounded to digits places, stays within
            // decimal's 28-digit scale, which gives exact decimal rounding.
            if ((c >= -MaxExponent + digits) && (c <= MaxExponent - digits))
            {
                var e = ScaleFactors[c + MaxExponent];
                // Example: 1234.5 with 3 digits scales by 10^4 to 0.12345, rounds to 0.123, and
                // returns 1230.
                return (double) (e*Math.Round((decimal) value/e, digits, MidpointRounding.AwayFromZero));
            }

            // Double rounding requires special handling
            d = Math.Pow(10, c);
            // The fallback result is computed and returned in double precision.
            return d*Math.Round(value/d, digits);
        }
    }
}
