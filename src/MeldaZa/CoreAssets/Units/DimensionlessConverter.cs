/*
 * Converts dimensionless values among ConstantValue, Percent and PerMille by multiplying with a
 * factor from a static nested table that lists every ordered pair of those three units. Convert
 * handles equal units itself and otherwise takes the factor from the private lookup.
 */
namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// The class dimensionless conversion factors.
    /// </summary>
    public sealed class DimensionlessConverter : IUnitConverter<DimensionlessUnit>, IDimensionlessConverter
    {
        /// <summary>
        /// Each factor is a power of ten, read from source to target. Example: 0.25 ConstantValue
        /// becomes 0.25 * 100 = 25 Percent, 25 Percent becomes 25 * 10 = 250 PerMille, and 5
        /// PerMille becomes 5 * 0.1 = 0.5 Percent.
        /// </summary>
        private static readonly Dictionary<DimensionlessUnit, Dictionary<DimensionlessUnit, double>> DimensionlessConversionFactors =
            new Dictionary<DimensionlessUnit, Dictionary<DimensionlessUnit, double>>
            {
                {
                    DimensionlessUnit.ConstantValue,
                    new Dictionary<DimensionlessUnit, double>
                    {
                        { DimensionlessUnit.Percent, 100 },
                        { DimensionlessUnit.PerMille, 1000 }
                    }
                },
                {
                    DimensionlessUnit.Percent,
                    new Dictionary<DimensionlessUnit, double>
                    {
                        { DimensionlessUnit.ConstantValue, 0.01 },
                        { DimensionlessUnit.PerMille, 10 }
                    }
                },
                {
                    DimensionlessUnit.PerMille,
                    new Dictionary<DimensionlessUnit, double>
                    {
                        { DimensionlessUnit.ConstantValue, 0.001 },
                        { DimensionlessUnit.Percent, 0.1d }
                    }
                }
            };

        /// <summary>The convert.</summary>
        /// <param name="currentUnit">The current Unit.</param>
        /// <param name="newUnit">The new Unit.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>New value.</returns>
        public double Convert(DimensionlessUnit currentUnit, DimensionlessUnit newUnit, double currentValue)
        {
            var newValue = currentValue;
            // Identical units skip the table, which holds no entries that map a unit to itself.
            if (currentUnit != newUnit)
            {
                newValue *= MyGetConversionFactor(currentUnit, newUnit);
            }

            return newValue;
        }

        private static double MyGetConversionFactor(DimensionlessUnit oldUnit, DimensionlessUnit newUnit)
        {
            // A unit value with no entry at either level throws KeyNotFoundException.
            return DimensionlessConversionFactors[oldUnit][newUnit];
        }
    }
}
