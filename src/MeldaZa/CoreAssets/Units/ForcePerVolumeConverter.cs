namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Converts values between the <see cref="ForcePerVolumeUnit"/> members.
    /// </summary>
    public sealed class ForcePerVolumeConverter : IUnitConverter<ForcePerVolumeUnit>, IForcePerVolumeConverter
    {
        /// <summary>
        /// The size of one unit in newton per cubic meters. A value in one unit times its factor, divided by the
        /// factor of the other unit, gives the value in the other unit.
        /// </summary>
        private static readonly Dictionary<ForcePerVolumeUnit, double> FactorsToBaseUnit = new Dictionary<ForcePerVolumeUnit, double>
            {
                { ForcePerVolumeUnit.KiloNewtonPerCubicMeter, 1000.0 },
                { ForcePerVolumeUnit.MegaNewtonPerCubicMeter, 1000000.0 },
                { ForcePerVolumeUnit.PoundForcePerCubicFoot, 157.08746061538626 },
                { ForcePerVolumeUnit.KiloPoundForcePerCubicFoot, 157087.46061538626 },
            };

        /// <summary>Converts <paramref name="currentValue"/> from <paramref name="currentUnit"/> to <paramref name="newUnit"/>.</summary>
        public double Convert(ForcePerVolumeUnit currentUnit, ForcePerVolumeUnit newUnit, double currentValue)
        {
            if (currentUnit == newUnit)
            {
                return currentValue;
            }

            return currentValue * FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }
    }
}
