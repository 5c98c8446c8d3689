/*
 * Converts angle values between AngleUnit members by multiplying with a factor looked up in a
 * static two-level table, keyed first by the source unit and then by the target unit. Convert
 * skips the lookup when both units match, so the table holds no same-unit entries.
 */
namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// The class angle conversion factors.
    /// </summary>
    public sealed class AngleConverter : IUnitConverter<AngleUnit>, IAngleUnitConverter
    {
        /// <summary>
        /// The outer key is the unit being converted from and the inner key is the unit converted
        /// to; each factor multiplies the value. Example: 180 Degree gives 180 * 0.0174532925199433
        /// = 3.14159265358979 Radian, and 1 Radian gives 57.29577951308232 Degree.
        /// </summary>
        private static readonly Dictionary<AngleUnit, Dictionary<AngleUnit, double>> AngleConversionFactors =
            new Dictionary<AngleUnit, Dictionary<AngleUnit, double>>
                {
                    {
                        AngleUnit.Degree,
                        new Dictionary<AngleUnit, double>
                            {
                                {
                                    AngleUnit.Radian,
                                    0.0174532925199433
                                }
                            }
                    },
                    {
                        AngleUnit.Radian,
                        new Dictionary<AngleUnit, double>
                            {
                                {
                                    AngleUnit.Degree,
                                    57.29577951308232
                                }
                            }
                    }
                };

        /// <summary>The convert.</summary>
        /// <param name="currentUnit">The current Unit.</param>
        /// <param name="newUnit">The new Unit.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>New value.</returns>
        public double Convert(AngleUnit currentUnit, AngleUnit newUnit, double currentValue)
        {
            var newValue = currentValue;
            // Equal units return the input untouched, so no diagonal table entry is needed and no
            // lookup runs.
            if (currentUnit != newUnit)
            {
                newValue *= MyGetConversionFactor(currentUnit, newUnit);
            }

            return newValue;
        }

        private static double MyGetConversionFactor(AngleUnit oldUnit, AngleUnit newUnit)
        {
            // Two indexer lookups; a unit missing from either level throws KeyNotFoundException.
            return AngleConversionFactors[oldUnit][newUnit];
        }
    }
}
