namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the converter between <see cref="AreaPerLengthUnit"/>.
    /// </summary>
    public sealed class AreaPerLengthConverter : IUnitConverter<AreaPerLengthUnit>, IAreaPerLengthConverter
    {
        /// <summary>
        /// The conversion factors between <see cref="AreaPerLengthUnit"/>.
        /// </summary>
        private static readonly IDictionary<AreaPerLengthUnit, IDictionary<AreaPerLengthUnit, double>> AreaPerLengthConversionFactors = new Dictionary<AreaPerLengthUnit, IDictionary<AreaPerLengthUnit, double>>
        {
            { AreaPerLengthUnit.MillimeterSquaredPerMeter, new Dictionary<AreaPerLengthUnit, double>
                {
                    { AreaPerLengthUnit.MillimeterSquaredPerMeter, 1.0 },
                    { AreaPerLengthUnit.CentimeterSquaredPerMeter, 0.01 },
                    { AreaPerLengthUnit.InchSquaredPerFoot, 0.000472440944881889763779527559055118 },
                    { AreaPerLengthUnit.InchSquaredPerInch, 0.0000393700787401574803149606299212598 }
                }
            },
            { AreaPerLengthUnit.CentimeterSquaredPerMeter, new Dictionary<AreaPerLengthUnit, double>
                {
                    { AreaPerLengthUnit.MillimeterSquaredPerMeter, 100.0 },
                    { AreaPerLengthUnit.CentimeterSquaredPerMeter, 1.0 },
                    { AreaPerLengthUnit.InchSquaredPerFoot, 0.0472440944881889763779527559055118 },
                    { AreaPerLengthUnit.InchSquaredPerInch, 0.003937007874015748031496062992125984 }
                }
            },
            { AreaPerLengthUnit.InchSquaredPerFoot, new Dictionary<AreaPerLengthUnit, double>
                {
                    { AreaPerLengthUnit.MillimeterSquaredPerMeter, 2116.666666666666666666666666666661 },
                    { AreaPerLengthUnit.CentimeterSquaredPerMeter, 21.16666666666666666666666666666661 },
                    { AreaPerLengthUnit.InchSquaredPerFoot, 1.0 },
                    { AreaPerLengthUnit.InchSquaredPerInch, 0.08333333333333333333333333333333326 }
                }
            },
            { AreaPerLengthUnit.InchSquaredPerInch, new Dictionary<AreaPerLengthUnit, double>
                {
                    { AreaPerLengthUnit.MillimeterSquaredPerMeter, 25400.0 },
                    { AreaPerLengthUnit.CentimeterSquaredPerMeter, 254.0 },
                    { AreaPerLengthUnit.InchSquaredPerFoot, 12.0 },
                    { AreaPerLengthUnit.InchSquaredPerInch, 1.0 }
                }
            }
        };

        /// <summary>
        /// Converts the value between <see cref="AreaPerLengthUnit"/>.
        /// </summary>
        /// <param name="currentUnit">The unit of area.</param>
        /// <param name="newUnit">The unit of area.</param>
        /// <param name="currentValue">The area.</param>
        /// <returns>The new area.</returns>
        public double Convert(AreaPerLengthUnit currentUnit, AreaPerLengthUnit newUnit, double currentValue)
        {
            // The factor table is keyed by source unit, then target unit, and its entries are
            // multiplied in directly. For example, 2 in²/in becomes 2 × 25400 = 50800 mm²/m, and
            // 10 mm²/m becomes 10 × 0.01 = 0.1 cm²/m.
            var newValue = currentValue;
            // When both units are equal, the value is returned unchanged, so no table lookup or
            // floating-point multiplication by 1.0 takes place.
            if (currentUnit != newUnit)
            {
                // A unit pair missing from either dictionary level throws KeyNotFoundException.
                // Any new AreaPerLengthUnit member needs both its own row and a column in every
                // other row.
                newValue *= GetAreaPerLengthConversionFactor(currentUnit, newUnit);
            }

            return newValue;
        }

        /// <summary>
        /// Gets the conversion factor between the specified area types.
        /// </summary>
        /// <param name="currentUnit">Represents the current unit of area.</param>
        /// <param name="newUnit">Represents the new unit of area.</param>
        /// <returns>The conversion factor between the specified area types.</returns>
        public static double GetAreaPerLengthConversionFactor(AreaPerLengthUnit currentUnit, AreaPerLengthUnit newUnit)
        {
            // Callers outside the converter may use this table directly. Every row lists all four
            // units, so any pair of these four resolves, including identity pairs, which return
            // 1.0.
            return AreaPerLengthConversionFactors[currentUnit][newUnit];
        }
    }
}
