namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Converts values between the <see cref="AreaUnit"/> members.
    /// </summary>
    public sealed class AreaConverter : IUnitConverter<AreaUnit>, IAreaConverter
    {
        /// <summary>
        /// The size of one unit in square meters. A value in one unit times its factor, divided by the
        /// factor of the other unit, gives the value in the other unit.
        /// </summary>
        private static readonly Dictionary<AreaUnit, double> FactorsToBaseUnit = new Dictionary<AreaUnit, double>
            {
                { AreaUnit.MillimeterSquared, 0.000001 },
                { AreaUnit.CentimeterSquared, 0.0001 },
                { AreaUnit.MeterSquared, 1.0 },
                { AreaUnit.InchSquared, 0.00064516 },
                { AreaUnit.FootSquared, 0.09290304 },
                { AreaUnit.YardSquared, 0.83612736 },
            };

        /// <summary>Converts <paramref name="currentValue"/> from <paramref name="currentUnit"/> to <paramref name="newUnit"/>.</summary>
        public double Convert(AreaUnit currentUnit, AreaUnit newUnit, double currentValue)
        {
            if (currentUnit == newUnit)
            {
                return currentValue;
            }

            return currentValue * FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }
    }
}
