namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Converts values between the <see cref="ForcePerLengthUnit"/> members.
    /// </summary>
    public sealed class ForcePerLengthConverter : IUnitConverter<ForcePerLengthUnit>, IForcePerLengthConverter
    {
        /// <summary>
        /// The size of one unit in newton per meters. A value in one unit times its factor, divided by the
        /// factor of the other unit, gives the value in the other unit.
        /// </summary>
        private static readonly Dictionary<ForcePerLengthUnit, double> FactorsToBaseUnit = new Dictionary<ForcePerLengthUnit, double>
            {
                { ForcePerLengthUnit.NewtonPerMeter, 1.0 },
                { ForcePerLengthUnit.KiloNewtonPerMeter, 1000.0 },
                { ForcePerLengthUnit.MegaNewtonPerMeter, 1000000.0 },
                { ForcePerLengthUnit.PoundForcePerInch, 175.12683524647638 },
                { ForcePerLengthUnit.PoundForcePerFoot, 14.593902937206365 },
                { ForcePerLengthUnit.KiloPoundForcePerInch, 175126.83524647638 },
                { ForcePerLengthUnit.KiloPoundForcePerFoot, 14593.902937206365 },
            };

        /// <summary>Converts <paramref name="currentValue"/> from <paramref name="currentUnit"/> to <paramref name="newUnit"/>.</summary>
        public double Convert(ForcePerLengthUnit currentUnit, ForcePerLengthUnit newUnit, double currentValue)
        {
            if (currentUnit == newUnit)
            {
                return currentValue;
            }

            return currentValue * FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }
    }
}
