namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// The mass per length converter.
    /// </summary>
    public sealed class MassPerLengthConverter : IUnitConverter<MassPerLengthUnit>, IMassPerLengthConverter
    {
        /// <summary>
        /// The two factors are reciprocals: 1.488164 × 0.6719689496587742 ≈ 1. For example, 10
        /// lb/ft converts to 14.88164 kg/m.
        /// </summary>
        private static readonly IDictionary<MassPerLengthUnit, IDictionary<MassPerLengthUnit, double>> Factors =
            new Dictionary<MassPerLengthUnit, IDictionary<MassPerLengthUnit, double>>
            {
                {
                    MassPerLengthUnit.PoundPerLinearFoot,
                    new Dictionary<MassPerLengthUnit, double>
                        { { MassPerLengthUnit.KilogramPerMeter, 1.488164 } }
                },
                {
                    MassPerLengthUnit.KilogramPerMeter,
                    new Dictionary<MassPerLengthUnit, double>
                        { { MassPerLengthUnit.PoundPerLinearFoot, 0.6719689496587742 } }
                }
            };

        /// <summary>The convert.</summary>
        /// <param name="currentUnit">The current Unit.</param>
        /// <param name="newUnit">The new Unit.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>New value.</returns>
        public double Convert(MassPerLengthUnit currentUnit, MassPerLengthUnit newUnit, double currentValue)
        {
            // Same-unit input returns before the lookup, which has no self pair and would throw.
            return currentUnit != newUnit
                ? currentValue * GetMassPerLengthConversionFactor(currentUnit, newUnit)
                : currentValue;
        }

        /// <summary>
        /// The get mass per length conversion factor.
        /// </summary>
        /// <param name="currentUnit">
        /// The current unit.
        /// </param>
        /// <param name="newUnit">
        /// The new unit.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        public static double GetMassPerLengthConversionFactor(MassPerLengthUnit currentUnit, MassPerLengthUnit newUnit)
        {
            return Factors[currentUnit][newUnit];
        }
    }
}
