namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Converts values between the <see cref="LengthUnit"/> members.
    /// </summary>
    public sealed class LengthConverter : IUnitConverter<LengthUnit>, ILengthConverter
    {
        /// <summary>
        /// The size of one unit in meters. A value in one unit times its factor, divided by the
        /// factor of the other unit, gives the value in the other unit.
        /// FootInch is a foot written as feet and inches, so it converts as Foot.
        /// </summary>
        private static readonly Dictionary<LengthUnit, double> FactorsToBaseUnit = new Dictionary<LengthUnit, double>
            {
                { LengthUnit.Millimeter, 0.001 },
                { LengthUnit.Centimeter, 0.01 },
                { LengthUnit.Meter, 1.0 },
                { LengthUnit.Inch, 0.0254 },
                { LengthUnit.Foot, 0.3048 },
                { LengthUnit.FootInch, 0.3048 },
                { LengthUnit.Yard, 0.9144 },
                { LengthUnit.Point, 0.0254 / 72.0 },
            };

        /// <summary>The factor that turns a value in <paramref name="currentUnit"/> into <paramref name="newUnit"/>.</summary>
        public static double GetLengthConversionFactor(LengthUnit currentUnit, LengthUnit newUnit)
        {
            return FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }

        /// <summary>Converts <paramref name="currentValue"/> from <paramref name="currentUnit"/> to <paramref name="newUnit"/>.</summary>
        public double Convert(LengthUnit currentUnit, LengthUnit newUnit, double currentValue)
        {
            if (currentUnit == newUnit)
            {
                return currentValue;
            }

            return currentValue * FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }
    }
}
