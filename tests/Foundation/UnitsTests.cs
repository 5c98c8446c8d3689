/*
 * Checks unit conversion through UniversalUnitConverter and unit sets, range validation by a unit
 * definition, and how feet-and-inches and decimal formatters turn values into text and back.
 * Precision arguments compare results to the given number of decimal places.
 */
using System;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.UnitSets;
using MeldaZa.CoreAssets.Units.Validation;
using Xunit;

namespace Program.Tests.Foundation
{
    public class UnitsTests
    {
        [Theory]
        [InlineData(LengthUnit.Foot, LengthUnit.Meter, 10.0, 3.048)]
        [InlineData(LengthUnit.Meter, LengthUnit.Millimeter, 1.5, 1500.0)]
        [InlineData(LengthUnit.FootInch, LengthUnit.Inch, 2.0, 24.0)]
        public void LengthsConvertThroughTheUniversalConverter(LengthUnit from, LengthUnit to, double value, double expected)
        {
            // Example: 10 ft × 0.3048 = 3.048 m, and 2 ft = 24 in.
            Assert.Equal(expected, UniversalUnitConverter.Convert((Enum)from, to, value), 9);
        }

        [Fact]
        public void KilonewtonPerSquareMeterConvertsAsKilopascal()
        {
            // kN/m² and kPa are the same pressure, so 2 stays 2; 2 MPa = 2,000,000 Pa, and
            // dividing by about 6894.757 Pa per psi gives about 290.0755 psi.
            Assert.Equal(2.0, UniversalUnitConverter.Convert(ForcePerAreaUnit.KiloNewtonPerSquareMeter, ForcePerAreaUnit.Kilopascal, 2.0), 12);
            Assert.Equal(290.0754754604184, UniversalUnitConverter.Convert(ForcePerAreaUnit.MegaPascal, ForcePerAreaUnit.PoundForcePerSquareInch, 2.0), 9);
        }

        [Fact]
        public void MixedUnitKindsAreRefused()
        {
            // Length to force has no conversion; the test accepts any exception type.
            Assert.ThrowsAny<Exception>(() => UniversalUnitConverter.Convert((Enum)LengthUnit.Meter, ForceUnit.Newton, 1.0));
        }

        [Fact]
        public void UnitSetConvertsBetweenItsUnitsAndFindsThemByName()
        {
            var set = new ForcePerLengthUnitSet(UnitSystem.SIMetric,
                new Unit(ForcePerLengthUnit.KiloNewtonPerMeter, new FloatingPointUnitValueFormatter(3)),
                new Unit(ForcePerLengthUnit.NewtonPerMeter, new FloatingPointUnitValueFormatter(3)));

            var kilo = set.GetUnit(ForcePerLengthUnit.KiloNewtonPerMeter);
            // Units can be looked up by the enum value or by its member name as a string.
            var unit = set.GetUnit("NewtonPerMeter");

            // 2.5 kN/m × 1000 = 2500 N/m.
            Assert.Equal(2500.0, set.Convert(kilo, unit, 2.5), 9);
            // Adding a length unit to a force-per-length set throws InvalidCastException.
            Assert.Throws<InvalidCastException>(() => set.AddUnit(new Unit(LengthUnit.Meter, new FloatingPointUnitValueFormatter(3))));
        }

        [Fact]
        public void DefinitionValidatesTheRangeOfItsUnit()
        {
            var unit = new Unit(LengthUnit.Millimeter, new FloatingPointUnitValueFormatter(1));
            // Allows values from 100 to 3000 mm for this unit.
            var definition = new DefinitionAttribute(new LengthUnitSet(UnitSystem.SIMetric, unit), unit)
                .ValidationFor(UnitSymbolProvider.Millimeter, 100.0, 3000.0);

            Assert.True(definition.Validate(unit, unit.UnitValueFormatter, 250.0).IsValid);
            var result = definition.Validate(unit, unit.UnitValueFormatter, 50.0);
            Assert.False(result.IsValid);
            // 50 mm is below the minimum, yet the message contains the upper bound, shown with the
            // one decimal of this unit's formatter.
            Assert.Contains("3000.0 [mm]", result.ErrorMessage);
            Assert.Equal(100.0, definition.GetMinValue(unit));
        }

        [Fact]
        public void FeetAreShownAndReadAsFeetAndInches()
        {
            var formatter = new FootUnitValueFormatter(16);

            // 5.2604 ft is 5 ft and 0.2604 × 12 = 3.1248 in; in sixteenths 0.1248 × 16 ≈ 2, so
            // 2/16 is shown reduced as 1/8.
            Assert.Equal("5' 3 1/8\"", formatter.CreateDisplayValue(5.2604));
            // 5' 3" reads as 5 + 3/12 = 5.25 ft; text that cannot be parsed gives null instead of
            // throwing.
            Assert.Equal(5.25, double.Parse(formatter.CreateBoundValue("5' 3\""), System.Globalization.CultureInfo.InvariantCulture), 9);
            Assert.Null(formatter.CreateBoundValue("five feet"));
        }

        [Fact]
        public void NegativeFeetUnderAFootAreShownNegative()
        {
            // -0.25 ft is -3 in; the sign is kept although the whole-feet part is zero.
            Assert.Equal("-3\"", new FootUnitValueFormatter(16).CreateDisplayValue(-0.25));
        }

        [Fact]
        public void NegativeInchesAreReadAsNegativeFeet()
        {
            // -6 in reads as -6/12 = -0.5 ft.
            Assert.Equal(-0.5, double.Parse(new FootUnitValueFormatter(16).CreateBoundValue("-6\""), System.Globalization.CultureInfo.InvariantCulture), 9);
        }

        [Fact]
        public void DecimalsAreRoundedAndTrailingZerosCut()
        {
            // Rounds to three decimals: 1.23456 becomes 1.235.
            Assert.Equal(1.235, new FloatingPointUnitValueFormatter(3).Round(1.23456), 12);
            // With three decimals, 2.5 loses its trailing zeros and shows as 2.5; formatting via
            // ToString("F1") makes the expectation follow the current culture's decimal separator.
            Assert.Equal(2.5.ToString("F1"), new FixedZeroCuttingFloatingPointUnitValueFormatter(3).CreateDisplayValue(2.5));
        }
    }
}
