#define CODE_ANALYSIS

namespace MeldaZa.CoreAssets.Units
{
    #region Using Directives

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Numerics;
    using System.Text.RegularExpressions;
    using System.Threading;

    using Infrastructure.Exceptions;
    using Infrastructure.Helpers;

    using Localizer;

    #endregion

    /// <summary>
    /// Represents helper for parsing <see cref="Unit"/> text and convert it to double.
    /// </summary>
    public static class UnitParsingHelper
    {
        /// <summary>
        /// Represents the Regex for foots and inches.
        /// </summary>
        private static readonly Regex RegexForFeet = new Regex(@"((?<Foots>-?\d+)\s*'\s*(?<InchesInteger>-?\d+)\s*(?<InchesFractionNumerator>\d+)\s*/\s*(?<InchesFractionDenominator>\d+)\s*"")|((?<Foots>-?\d+)\s*'\s*(?<InchesFractionNumerator>-?\d+)\s*/\s*(?<InchesFractionDenominator>\d+)\s*"")|((?<InchesFractionNumerator>-?\d+)\s*/\s*(?<InchesFractionDenominator>\d+)\s*"")|((?<InchesInteger>-?\d+)\s*(?<InchesFractionNumerator>\d+)\s*/\s*(?<InchesFractionDenominator>\d+)\s*"")|((?<Foots>-?\d+)\s*'\s*(?<InchesInteger>-?\d+)\s*"")|((?<Foots>-?\d+)\s*')|((?<InchesInteger>-?\d+)\s*"")", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Represents the Regex for inches.
        /// </summary>
        private static readonly Regex RegexForInches = new Regex(@"((?<InchesInteger>-?\d+)\s*(?<InchesFractionNumerator>\d+)\s*/\s*(?<InchesFractionDenominator>\d+)\s*"")|((?<InchesFractionNumerator>-?\d+)\s*/\s*(?<InchesFractionDenominator>\d+)\s*"")|((?<InchesInteger>-?\d+)\s*"")", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Represents length converter.
        /// </summary>
        private static readonly ILengthConverter LengthConverter = new LengthConverter();

        /// <summary>
        /// Determines whether the specified value represent feets.
        /// </summary>
        /// <param name="input">The string value.</param>
        /// <returns>Returns true id the specified value represent feets.</returns>
        public static bool IsRepresentingFeetUnit(string input)
        {
            // A string matches only when the whole trimmed input is one of the feet-and-inch
            // patterns. For example, 5' 3 1/2" and 3" both match, while 5 on its own does not.
            return MyIsRepresentingUnit(input, LengthUnit.Foot);
        }

        /// <summary>
        /// Determines whether the specified value represent inches.
        /// </summary>
        /// <param name="input">The string value.</param>
        /// <returns>Returns true id the specified value represent inches.</returns>
        public static bool IsRepresentingInchesUnit(string input)
        {
            // The inch pattern has no foot mark, so input such as 5' 3" is rejected here even
            // though the feet check accepts it.
            return MyIsRepresentingUnit(input, LengthUnit.Inch);
        }

        /// <summary>
        /// Converts the feet value from double to string.
        /// </summary>
        /// <param name="valueInFoots">The feet value.</param>
        /// <param name="maximalAccuracyOfFraction">The maximal accuracy of fraction.</param>
        /// <returns>Returns the converted feet value.</returns>
        public static string ConvertFeetFromDoubleToString(double valueInFoots, int maximalAccuracyOfFraction)
        {
            // The fractional inch is rounded to the nearest 1/maximalAccuracyOfFraction and then
            // reduced. For example, 5.2604 ft at accuracy 16 gives 5' 3 1/8".
            return MyConvertUnitFromDoubleToString(valueInFoots, maximalAccuracyOfFraction, LengthUnit.Foot);
        }

        /// <summary>
        /// Converts the inches value from double to string.
        /// </summary>
        /// <param name="valueInInches">The inches value.</param>
        /// <param name="maximalAccuracyOfFraction">The maximal accuracy of fraction.</param>
        /// <returns>Returns the converted inches value.</returns>
        public static string ConvertInchesFromDoubleToString(double valueInInches, int maximalAccuracyOfFraction)
        {
            return MyConvertUnitFromDoubleToString(valueInInches, maximalAccuracyOfFraction, LengthUnit.Inch);
        }

        /// <summary>
        /// Converts the feet value from string to double.
        /// </summary>
        /// <param name="footsAsTextValue">The feet value.</param>
        /// <returns>Returns the converted feet value.</returns>
        public static double ConvertFeetFromStringToDouble(string footsAsTextValue)
        {
            return MyConvertUnitFromStringToDouble(footsAsTextValue, LengthUnit.Foot);
        }

        /// <summary>
        /// Converts the inches value from string to double.
        /// </summary>
        /// <param name="footsAsTextValue">The inches value.</param>
        /// <returns>Returns the converted inches value.</returns>
        public static double ConvertInchesFromStringToDouble(string footsAsTextValue)
        {
            // Parsing always uses the feet pattern even for inch input. A string with a foot mark
            // is therefore accepted here, but its feet part is dropped when lengthUnit is Inch.
            return MyConvertUnitFromStringToDouble(footsAsTextValue, LengthUnit.Inch);
        }

        /// <summary>
        /// Converts the unit value from double to string.
        /// </summary>
        /// <param name="value">The unit value.</param>
        /// <param name="maximalAccuracyOfFraction">The maximal accuracy of fraction.</param>
        /// <param name="lengthUnit">The <see cref="LengthUnit"/>.</param>
        /// <returns>Returns the converted unit value.</returns>
        private static string MyConvertUnitFromDoubleToString(double value, int maximalAccuracyOfFraction, LengthUnit lengthUnit)
        {
            long valueInFeetIntegerPart;
            int valueInInchesIntegerPart;
            int inchFractionNumerator;
            int inchFractionDenominator;
            MyCalculateStringIntegerValues(value, maximalAccuracyOfFraction, out valueInFeetIntegerPart, out valueInInchesIntegerPart, out inchFractionNumerator, out inchFractionDenominator, lengthUnit);
            var valueAsFootString = MyBuildFootString(valueInFeetIntegerPart, valueInInchesIntegerPart, inchFractionNumerator, inchFractionDenominator);
            return valueAsFootString;
        }

        /// <summary>
        /// Determines whether the specified value is representing the <paramref name="lengthUnit"/>.
        /// </summary>
        /// <param name="input">The string value.</param>
        /// <param name="lengthUnit">The unit.</param>
        /// <returns>Returns true id the specified value represents the <paramref name="lengthUnit"/>.</returns>
        private static bool MyIsRepresentingUnit(string input, LengthUnit lengthUnit)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return false;
            }

            input = input.Trim();
            Regex regex;
            switch (lengthUnit)
            {
                case LengthUnit.Inch:
                    regex = RegexForInches;
                    break;
                case LengthUnit.Foot:
                    regex = RegexForFeet;
                    break;
                default:
                    return false;
            }

            var match = regex.Match(input);

            // Match finds the first matching substring anywhere in the input. The equality test
            // rejects input carrying extra text before or after the match.
            return match.Success && match.Value.Equals(input.Trim(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Calculates the string integer values.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maximalAccuracyOfFraction">The maximal accuracy of fraction.</param>
        /// <param name="valueInFeetIntegerPart">The value in feet integer part.</param>
        /// <param name="valueInInchesIntegerPart">The value in inch integer part.</param>
        /// <param name="inchFractionNumerator">The inch fraction numerator.</param>
        /// <param name="inchFractionDenominator">The inch fraction denominator.</param>
        /// <param name="lengthUnit">The <see cref="lengthUnit" />.</param>
        private static void MyCalculateStringIntegerValues(double value, int maximalAccuracyOfFraction, out long valueInFeetIntegerPart, out int valueInInchesIntegerPart, out int inchFractionNumerator, out int inchFractionDenominator, LengthUnit lengthUnit)
        {
            valueInFeetIntegerPart = 0;
            var valueInFeet = 0D;
            var valueInInches = 0D;
            if (lengthUnit == LengthUnit.Inch)
            {
                valueInInches = value;
            }
            else if (lengthUnit == LengthUnit.Foot)
            {
                // A zero value is treated as positive so the feet part stays 0 rather than being
                // multiplied by 0 in a way that loses the later rounding carry.
                var valueSign = Math.Sign(value);
                valueSign = valueSign == 0 ? 1 : valueSign;
                // The integer feet keep the sign, while the remaining inches are computed from the
                // absolute value. For example, -5.25 ft gives -5 feet and 3 inches, so the sign
                // shows only on the feet.
                valueInFeetIntegerPart = valueSign * (long)Math.Floor(Math.Abs(value));

                // The result is the non-negative fractional foot, which is later converted to
                // inches. With no whole feet, a negative value keeps its sign on the inches.
                valueInFeet = Math.Abs(value) - Math.Abs(valueInFeetIntegerPart);
                valueInInches = LengthConverter.Convert(LengthUnit.Foot, LengthUnit.Inch, valueInFeet);
                if (valueInFeetIntegerPart == 0 && valueSign < 0)
                {
                    valueInInches = -valueInInches;
                }
            }

            // For inch input the floor applies to the signed value. For example, -2.25 in gives an
            // integer part of -3 and a fraction of 0.75.
            valueInInchesIntegerPart = (int)Math.Floor(valueInInches);
            var inchFractionPart = valueInInches - valueInInchesIntegerPart;
            // The fraction is rounded to the nearest step. For example, 0.47 × 16 = 7.52 rounds to
            // 8 and is later reduced to 1/2. A maximalAccuracyOfFraction of 0 leaves a 0/0
            // fraction, and BigInteger.GreatestCommonDivisor(0, 0) is 0, so the division below
            // throws DivideByZeroException.
            inchFractionNumerator = (int)Math.Round(inchFractionPart * maximalAccuracyOfFraction);
            inchFractionDenominator = maximalAccuracyOfFraction;
            // Reducing by the GCD gives the lowest terms. For example, 8/16 becomes 1/2, and 0/16
            // becomes 0/1 because gcd(0, 16) is 16.
            var gcd = BigInteger.GreatestCommonDivisor(inchFractionNumerator, inchFractionDenominator);

            inchFractionNumerator = inchFractionNumerator / (int)gcd;
            inchFractionDenominator = inchFractionDenominator / (int)gcd;

            // A fraction that rounded up to a whole inch is carried into the integer inches. For
            // example, 3 and 15.6/16 rounds to 16/16, giving 4" with no fraction.
            if (inchFractionNumerator == 1 && inchFractionDenominator == 1)
            {
                inchFractionNumerator = inchFractionNumerator - 1;
                valueInInchesIntegerPart = valueInInchesIntegerPart + 1;

                // The carry is passed on to feet only when inches reach exactly 12. For example,
                // 5' 11 31/32" at accuracy 16 becomes 6'. The denominator stays at 1, but the zero
                // numerator hides it in the output.
                if (lengthUnit == LengthUnit.Foot && valueInInchesIntegerPart == 12)
                {
                    valueInFeetIntegerPart = valueInFeetIntegerPart + (value < 0 ? -1 : 1);
                    valueInInchesIntegerPart = 0;
                }
            }
        }

        /// <summary>
        /// Builds the foot string.
        /// </summary>
        /// <param name="valueInFootsIntegerPart">The value in foot integer part.</param>
        /// <param name="valueInInchesIntegerPart">The value in inches integer part.</param>
        /// <param name="inchFractionNumerator">The inch fraction numerator.</param>
        /// <param name="inchFractionDenominator">The inch fraction denominator.</param>
        /// <returns>Returns the foots string.</returns>
        private static string MyBuildFootString(long valueInFootsIntegerPart, int valueInInchesIntegerPart, int inchFractionNumerator, int inchFractionDenominator)
        {
            // The feet form is chosen only when integer feet are non-zero, so values under one
            // foot, and all inch input, are written in inches only.
            if (valueInFootsIntegerPart != 0)
            {
                return MyBuildFootStringWithFootsIntegerPart(valueInFootsIntegerPart, valueInInchesIntegerPart, inchFractionNumerator, inchFractionDenominator);
            }

            return MyBuildFootStringWithoutFootsIntegerPart(valueInInchesIntegerPart, inchFractionNumerator, inchFractionDenominator);
        }

        /// <summary>
        /// Builds the foot string with foot integer part.
        /// </summary>
        /// <param name="valueInFootsIntegerPart">The value in foot integer part.</param>
        /// <param name="valueInInchesIntegerPart">The value in inches integer part.</param>
        /// <param name="inchFractionNumerator">The inch fraction numerator.</param>
        /// <param name="inchFractionDenominator">The inch fraction denominator.</param>
        /// <returns>Returns the foots string with foot integer part.</returns>
        private static string MyBuildFootStringWithFootsIntegerPart(long valueInFootsIntegerPart, int valueInInchesIntegerPart, int inchFractionNumerator, int inchFractionDenominator)
        {
            var formatProvider = Thread.CurrentThread.CurrentCulture;

            // The checks run in an order that picks the shortest form. With zero inches and no
            // fraction only the feet are written, for example 6'.
            if (valueInInchesIntegerPart == 0 && inchFractionNumerator == 0)
            {
                return string.Format(formatProvider, "{0}'", valueInFootsIntegerPart);
            }

            if (valueInInchesIntegerPart != 0 && inchFractionNumerator == 0)
            {
                return string.Format(formatProvider, "{0}' {1}\"", valueInFootsIntegerPart, valueInInchesIntegerPart);
            }

            if (valueInInchesIntegerPart == 0 && inchFractionNumerator != 0)
            {
                return string.Format(formatProvider, "{0}' {1}/{2}\"", valueInFootsIntegerPart, inchFractionNumerator, inchFractionDenominator);
            }

            // When both inches and a fraction are present, a space separates the whole inches from
            // the fraction, for example 5' 3 1/2". This is the same spacing the feet pattern
            // parses.
            return string.Format(formatProvider, "{0}' {1} {2}/{3}\"", valueInFootsIntegerPart, valueInInchesIntegerPart, inchFractionNumerator, inchFractionDenominator);
        }

        /// <summary>
        /// Builds the foot string without foot integer part.
        /// </summary>
        /// <param name="valueInInchesIntegerPart">The value in inches integer part.</param>
        /// <param name="inchFractionNumerator">The inch fraction numerator.</param>
        /// <param name="inchFractionDenominator">The inch fraction denominator.</param>
        /// <returns>Returns the foots string with foot integer part.</returns>
        private static string MyBuildFootStringWithoutFootsIntegerPart(int valueInInchesIntegerPart, int inchFractionNumerator, int inchFractionDenominator)
        {
            var formatProvider = Thread.CurrentThread.CurrentCulture;

            if (valueInInchesIntegerPart != 0 && inchFractionNumerator == 0)
            {
                return string.Format(formatProvider, "{0}\"", valueInInchesIntegerPart);
            }

            if (valueInInchesIntegerPart == 0 && inchFractionNumerator != 0)
            {
                return string.Format(formatProvider, "{0}/{1}\"", inchFractionNumerator, inchFractionDenominator);
            }

            if (valueInInchesIntegerPart != 0 && inchFractionNumerator != 0)
            {
                return string.Format(formatProvider, "{0} {1}/{2}\"", valueInInchesIntegerPart, inchFractionNumerator, inchFractionDenominator);
            }

            // This is reached only when both the inch part and the numerator are zero.
            return "0\"";
        }

        /// <summary>
        /// Reads the values from match.
        /// </summary>
        /// <param name="match">The match.</param>
        /// <param name="footsInteger">The feet integer.</param>
        /// <param name="inchesInteger">The inches integer.</param>
        /// <param name="inchesFractionNumerator">The inches fraction numerator.</param>
        /// <param name="inchesFractionDenominator">The inches fraction denominator.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "footsInteger")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "inchesFractionDenominator")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "inchesFractionNumerator")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "inchesInteger")]
        private static void MyReadValuesFromMatch(Match match, out int footsInteger, out int inchesInteger, out int inchesFractionNumerator, out int inchesFractionDenominator)
        {
            // Groups that did not take part in the match leave their values at 0. A zero
            // denominator later tells the caller that no fraction was present.
            footsInteger = 0;
            inchesInteger = 0;
            inchesFractionNumerator = 0;
            inchesFractionDenominator = 0;

            var formatProvider = Thread.CurrentThread.CurrentCulture;

            // Indexing an undefined group name returns a failed group with an empty Value, so the
            // emptiness test is what actually skips absent parts.
            if (match.Groups["Foots"] != null && !string.IsNullOrEmpty(match.Groups["Foots"].Value))
            {
                // The captured digits are parsed with int.Parse, so a run of digits too long for
                // int throws OverflowException.
                footsInteger = int.Parse(match.Groups["Foots"].Value, formatProvider);
            }

            if (match.Groups["InchesInteger"] != null && !string.IsNullOrEmpty(match.Groups["InchesInteger"].Value))
            {
                inchesInteger = int.Parse(match.Groups["InchesInteger"].Value, formatProvider);
            }

            if (match.Groups["InchesFractionNumerator"] != null && !string.IsNullOrEmpty(match.Groups["InchesFractionNumerator"].Value))
            {
                inchesFractionNumerator = int.Parse(match.Groups["InchesFractionNumerator"].Value, formatProvider);
            }

            if (match.Groups["InchesFractionDenominator"] != null && !string.IsNullOrEmpty(match.Groups["InchesFractionDenominator"].Value))
            {
                inchesFractionDenominator = int.Parse(match.Groups["InchesFractionDenominator"].Value, formatProvider);
            }
        }

        /// <summary>
        /// Converts the unit value from string to double.
        /// </summary>
        /// <param name="footsAsTextValue">The unit value.</param>
        /// <param name="lengthUnit">The <see cref="LengthUnit"/>.</param>
        /// <returns>Returns the converted unit value.</returns>
        private static double MyConvertUnitFromStringToDouble(string footsAsTextValue, LengthUnit lengthUnit)
        {
            // Null, empty or whitespace input is rejected here. Input that matches no pattern is
            // not rejected, and all its parts stay zero, so the result is 0.
            ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(footsAsTextValue, "footsInString", Component.Units, "{E91C7540-80B8-4C5D-8AFF-B2613E5F8984}");
            footsAsTextValue = footsAsTextValue.Trim();
            // The first match found anywhere in the string is used and any text around it is
            // ignored. Call the IsRepresenting methods first to make sure the whole string
            // matches.
            var match = RegexForFeet.Match(footsAsTextValue);
            MyReadValuesFromMatch(match, out var footsInteger, out var inchesInteger, out var inchesFractionNumerator, out var inchesFractionDenominator);
            var valueInFoots = MyBuildFootsValueFromReadedValues(footsInteger, inchesInteger, inchesFractionNumerator, inchesFractionDenominator, lengthUnit);
            return valueInFoots;
        }

        /// <summary>
        /// Builds the foots value from readed values.
        /// </summary>
        /// <param name="footsInteger">The feet integer.</param>
        /// <param name="inchesInteger">The inches integer.</param>
        /// <param name="inchesFractionNumerator">The inches fraction numerator.</param>
        /// <param name="inchesFractionDenominator">The inches fraction denominator.</param>
        /// <param name="lengthUnit">The <see cref="LengthUnit"/>.</param>
        /// <returns>Returns the unit value.</returns>
        private static double MyBuildFootsValueFromReadedValues(int footsInteger, int inchesInteger, int inchesFractionNumerator, int inchesFractionDenominator, LengthUnit lengthUnit)
        {
            double valueInInches;
            // A zero denominator means no fraction was captured. An explicit /0 in the input also
            // lands here, and its numerator is ignored.
            if (inchesFractionDenominator != 0)
            {
                // For example, 3 1/2 gives 3.5 inches. A negative numerator in the n/d" form gives
                // a negative fraction, for example -1/4" gives -0.25.
                valueInInches = inchesInteger + ((double)inchesFractionNumerator / (double)inchesFractionDenominator);
            }
            else
            {
                valueInInches = inchesInteger;
            }

            if (lengthUnit == LengthUnit.Inch)
            {
                return valueInInches;
            }

            if (lengthUnit == LengthUnit.Foot)
            {
                var valueInFeets = LengthConverter.Convert(LengthUnit.Inch, LengthUnit.Foot, valueInInches);
                var footsSign = Math.Sign(footsInteger);
                // The feet sign is applied to the absolute sum, so the inches always add to the
                // magnitude. For example, -5' 6" gives -(5 + 0.5) = -5.5 ft. With zero feet, the
                // signed inch part is used, so -6" becomes -0.5 ft.
                return footsSign == 0 ? valueInFeets : footsSign * (Math.Abs(footsInteger) + Math.Abs(valueInFeets));
            }

            // This is reached only for a LengthUnit other than Inch or Foot, and it returns 0
            // rather than throwing.
            return 0;
        }
    }
}
