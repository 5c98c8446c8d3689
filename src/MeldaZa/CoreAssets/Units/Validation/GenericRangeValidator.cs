/*
 * Checks a number against an optional lower and an optional upper bound, each either inclusive or
 * exclusive. Validate returns ValidationResult.Success for a value in range. Otherwise it returns
 * a localized message that names the bound or bounds, each shown by MyShow with the unit symbol.
 * MakeValid clamps a value instead of reporting on it.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units.Formatters;

namespace MeldaZa.CoreAssets.Units.Validation
{
    /// <summary>
    /// Accepts values between an optional minimum and an optional maximum, both included.
    /// </summary>
    public sealed class GenericRangeValidator : IValidator
    {
        /// <summary>
        /// Both bounds are inclusive with this constructor, so the bound values themselves pass.
        /// </summary>
        public GenericRangeValidator(double? minValue, double? maxValue)
            : this(minValue, maxValue, true, true)
        {
        }

        /// <summary>A bound that is not inclusive refuses the bound's own value.</summary>
        public GenericRangeValidator(double? minValue, double? maxValue, bool minInclusive, bool maxInclusive)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            MinInclusive = minInclusive;
            MaxInclusive = maxInclusive;
        }

        public bool MinInclusive { get; }

        public bool MaxInclusive { get; }

        public double? MinValue { get; }

        public double? MaxValue { get; }

        public ValidationResult Validate(IUnitValueFormatter unitValueFormatter, double value, string unitSymbol)
        {
            // A null bound never trips its side. Example: with MinValue 0, a value of 0 passes
            // when MinInclusive is true, since 0 < 0 is false. It fails when MinInclusive is
            // false, since 0 <= 0 is true.
            var tooSmall = MinValue.HasValue && (MinInclusive ? value < MinValue.Value : value <= MinValue.Value);
            var tooLarge = MaxValue.HasValue && (MaxInclusive ? value > MaxValue.Value : value >= MaxValue.Value);
            if (!tooSmall && !tooLarge)
            {
                return ValidationResult.Success;
            }

            // With both bounds set, one combined message names both of them, whichever side
            // failed.
            if (MinValue.HasValue && MaxValue.HasValue)
            {
                return new ValidationResult(Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY.FormatText(MyShow(unitValueFormatter, MinValue.Value, unitSymbol), MyShow(unitValueFormatter, MaxValue.Value, unitSymbol)).Dot());
            }

            if (tooSmall && !MinInclusive)
            {
                return new ValidationResult(Strings.StringTheValueShallBeGreaterThanX.FormatText(MyShow(unitValueFormatter, MinValue.Value, unitSymbol)).Dot());
            }

            // tooSmall can only be true when MinValue has a value, so reading MinValue.Value here
            // is sound. Otherwise tooLarge holds, which needs MaxValue.
            return tooSmall
                ? new ValidationResult(Strings.StringTheValueShallBeGreaterOrEqualToX.FormatText(MyShow(unitValueFormatter, MinValue.Value, unitSymbol)).Dot())
                : new ValidationResult(Strings.StringTheValueShallBeSmallerOrEqualToX.FormatText(MyShow(unitValueFormatter, MaxValue.Value, unitSymbol)).Dot());
        }

        /// <summary>Brings the value into the range.</summary>
        public double MakeValid(double value)
        {
            // With MinValue 0 and MaxValue 10, -3 becomes 0 and 12 becomes 10. The maximum is
            // applied last, so it decides the result when MinValue exceeds MaxValue.
            if (MinValue.HasValue)
            {
                value = Math.Max(MinValue.Value, value);
            }

            if (MaxValue.HasValue)
            {
                value = Math.Min(MaxValue.Value, value);
            }

            return value;
        }

        private static string MyShow(IUnitValueFormatter unitValueFormatter, double value, string unitSymbol)
        {
            // Without a formatter, the number uses the current culture's format.
            var text = unitValueFormatter == null ? value.ToString(System.Globalization.CultureInfo.CurrentCulture) : unitValueFormatter.CreateDisplayValue(value);
            // A null or empty symbol leaves the number on its own.
            return string.IsNullOrEmpty(unitSymbol) ? text : text.Space() + unitSymbol;
        }
    }
}
