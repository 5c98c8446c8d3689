/*
 * Converts density and unit weight values between KilogramPerCubicMeter and PoundForcePerCubicFoot
 * by multiplying with a factor from a static nested table. Convert returns early for equal units
 * and otherwise asks the private lookup for the source-to-target factor.
 */
namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// The class density and unit weight conversion factors.
    /// </summary>
    public sealed class DensityAndUnitWeightConverter : IUnitConverter<DensityAndUnitWeightUnit>, IDensityAndUnitWeightConverter
    {
        /// <summary>
        /// The outer key is the source unit and the inner key is the target. Example: 1000
        /// KilogramPerCubicMeter times 0.06242796057614461 gives 62.42796057614461
        /// PoundForcePerCubicFoot, and multiplying 1 PoundForcePerCubicFoot by 16.0184633739601404
        /// converts the other way.
        /// </summary>
        private static readonly Dictionary<DensityAndUnitWeightUnit, Dictionary<DensityAndUnitWeightUnit, double>> DensityAndUnitWeightConverterFactors =
            new Dictionary<DensityAndUnitWeightUnit, Dictionary<DensityAndUnitWeightUnit, double>>
            {
                {
                    DensityAndUnitWeightUnit.KilogramPerCubicMeter,
                    new Dictionary<DensityAndUnitWeightUnit, double>
                    {
                        { DensityAndUnitWeightUnit.PoundForcePerCubicFoot, 0.06242796057614461 }
                    }
                },
                {
                    DensityAndUnitWeightUnit.PoundForcePerCubicFoot,
                    new Dictionary<DensityAndUnitWeightUnit, double>
                    {
                        { DensityAndUnitWeightUnit.KilogramPerCubicMeter, 16.0184633739601404 }
                    }
                },
            };

        /// <summary>The convert.</summary>
        /// <param name="currentUnit">The current Unit.</param>
        /// <param name="newUnit">The new Unit.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>New value.</returns>
        public double Convert(DensityAndUnitWeightUnit currentUnit, DensityAndUnitWeightUnit newUnit, double currentValue)
        {
            var newValue = currentValue;
            // Equal units return the input as is, so the table needs no self-mapping entries.
            if (currentUnit != newUnit)
            {
                newValue *= MyGetConversionFactor(currentUnit, newUnit);
            }

            return newValue;
        }

        private static double MyGetConversionFactor(DensityAndUnitWeightUnit oldUnit, DensityAndUnitWeightUnit newUnit)
        {
            // A pair that is absent from the table throws KeyNotFoundException from the dictionary
            // indexer.
            return DensityAndUnitWeightConverterFactors[oldUnit][newUnit];
        }
    }
}
