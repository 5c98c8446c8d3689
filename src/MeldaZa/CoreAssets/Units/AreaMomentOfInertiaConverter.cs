/*
 * Converts area moment of inertia values between InchesDoubleSquared and MilimetersDoubleSquared
 * with one multiplication by a factor from a static nested dictionary. The public Convert returns
 * the value unchanged for equal units and otherwise gets the factor from the private lookup.
 */
namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// The class area moment of inertia conversion factors.
    /// </summary>
    public sealed class AreaMomentOfInertiaConverter : IUnitConverter<AreaMomentOfInertiaUnit>, IAreaMomentOfInertiaConverter
    {
        /// <summary>
        /// Keyed by source unit first, then by target unit. Example: 2 InchesDoubleSquared becomes
        /// 2 * 416231.4256 = 832462.8512 MilimetersDoubleSquared, and the other entry's factor is
        /// used for the opposite direction.
        /// </summary>
        private static readonly Dictionary<AreaMomentOfInertiaUnit, Dictionary<AreaMomentOfInertiaUnit, double>> AreaMomentOfInertiaConversionFactors =
             new Dictionary<AreaMomentOfInertiaUnit, Dictionary<AreaMomentOfInertiaUnit, double>>
             {
                 {
                     AreaMomentOfInertiaUnit.InchesDoubleSquared,
                     new Dictionary<AreaMomentOfInertiaUnit, double>
                     {
                         { AreaMomentOfInertiaUnit.MilimetersDoubleSquared, 416231.4256d }
                     }
                 },
                 {
                     AreaMomentOfInertiaUnit.MilimetersDoubleSquared,
                     new Dictionary<AreaMomentOfInertiaUnit, double>
                     {
                         { AreaMomentOfInertiaUnit.InchesDoubleSquared, 2.4025096100288302E-6d }
                     }
                 }
             };

        /// <summary>The convert.</summary>
        /// <param name="currentUnit">The current Unit.</param>
        /// <param name="newUnit">The new Unit.</param>
        /// <param name="currentValue">The current value.</param>
        /// <returns>New value.</returns>
        public double Convert(AreaMomentOfInertiaUnit currentUnit, AreaMomentOfInertiaUnit newUnit, double currentValue)
        {
            var newValue = currentValue;
            // Same-unit calls never reach the table, which has no entries that map a unit to
            // itself.
            if (currentUnit != newUnit)
            {
                newValue *= MyGetConversionFactor(currentUnit, newUnit);
            }

            return newValue;
        }

        private static double MyGetConversionFactor(AreaMomentOfInertiaUnit oldUnit, AreaMomentOfInertiaUnit newUnit)
        {
            // Throws KeyNotFoundException if either unit has no entry at its level.
            return AreaMomentOfInertiaConversionFactors[oldUnit][newUnit];
        }
    }
}
