namespace MeldaZa.CoreAssets.Units
{
    #region Using Directives

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Represents the converter between <see cref="MomentPerAngleUnit"/>.
    /// </summary>
    public sealed class MomentPerAngleConverter : IUnitConverter<MomentPerAngleUnit>, IMomentPerAngleConverter
    {
        /// <summary>
        /// The conversion factors between <see cref="MomentPerAngleUnit"/>.
        /// </summary>
        private static readonly IDictionary<MomentPerAngleUnit, IDictionary<MomentPerAngleUnit, double>>
            MomentPerAngleConversionFactors = new Dictionary<MomentPerAngleUnit, IDictionary<MomentPerAngleUnit, double>>
            {
                {
                    MomentPerAngleUnit.KiloNewtonMeterPerRadian, new Dictionary<MomentPerAngleUnit, double>
                    {
                        { MomentPerAngleUnit.KiloNewtonMeterPerRadian, 1.0 },
                        { MomentPerAngleUnit.MegaNewtonMeterPerRadian, 0.001 },
                        { MomentPerAngleUnit.InchPoundForcePerRadian, 8850.7457913271850536355194105958 },
                        { MomentPerAngleUnit.FootKiloPoundForcePerRadian, 0.73756214927726541113629328254965 }
                    }
                },
                {
                    MomentPerAngleUnit.MegaNewtonMeterPerRadian, new Dictionary<MomentPerAngleUnit, double>
                    {
                        { MomentPerAngleUnit.KiloNewtonMeterPerRadian, 1000.0 },
                        { MomentPerAngleUnit.MegaNewtonMeterPerRadian, 1.0 },
                        { MomentPerAngleUnit.InchPoundForcePerRadian, 8850745.791327184 },
                        { MomentPerAngleUnit.FootKiloPoundForcePerRadian, 737.5621492772653 }
                    }
                },
                {
                    MomentPerAngleUnit.InchPoundForcePerRadian, new Dictionary<MomentPerAngleUnit, double>
                    {
                        { MomentPerAngleUnit.KiloNewtonMeterPerRadian, 0.0001129848290276167 },
                        { MomentPerAngleUnit.MegaNewtonMeterPerRadian, 0.0000001129848290276167 },
                        { MomentPerAngleUnit.InchPoundForcePerRadian, 1.0 },
                        { MomentPerAngleUnit.FootKiloPoundForcePerRadian, 0.00008333333333333333333333333333333331 }
                    }
                },
                {
                    MomentPerAngleUnit.FootKiloPoundForcePerRadian, new Dictionary<MomentPerAngleUnit, double>
                    {
                        { MomentPerAngleUnit.KiloNewtonMeterPerRadian, 1.3558179483314 },
                        { MomentPerAngleUnit.MegaNewtonMeterPerRadian, 0.0013558179483314 },
                        { MomentPerAngleUnit.InchPoundForcePerRadian, 12000.0 },
                        { MomentPerAngleUnit.FootKiloPoundForcePerRadian, 1.0 }
                    }
                }
            };

        /// <summary>
        /// Converts the value between <see cref="MomentPerAngleUnit"/>.
        /// </summary>
        /// <param name="currentUnit">The unit of moment per angle.</param>
        /// <param name="newUnit">The unit of moment per angle.</param>
        /// <param name="currentValue">The moment per angle.</param>
        /// <returns>The new moment per angle.</returns>
        public double Convert(MomentPerAngleUnit currentUnit, MomentPerAngleUnit newUnit, double currentValue)
        {
            // Each factor is the multiplier from source to target. For example, 1 kN·m/rad ×
            // 737.5621… gives about 737.56 ft·kip/rad-row units, and 1 ft·kip/rad gives 12000
            // in·lbf/rad, which is 1000 lbf × 12 in.
            var newValue = currentValue;
            // Equal units skip the lookup, so an identity conversion returns the input bit for
            // bit.
            if (currentUnit != newUnit)
            {
                // A unit pair absent from the nested table throws KeyNotFoundException. Every
                // MomentPerAngleUnit member must appear both as a row key and in every row.
                newValue *= MyGetMomentPerAngleConversionFactor(currentUnit, newUnit);
            }

            return newValue;
        }

        /// <summary>
        /// Gets the conversion factor between the specified moment per angle types.
        /// </summary>
        /// <param name="currentUnit">Represents the current unit of moment per angle.</param>
        /// <param name="newUnit">Represents the new unit of moment per angle.</param>
        /// <returns>The conversion factor between the specified moment per angle types.</returns>
        private static double MyGetMomentPerAngleConversionFactor(MomentPerAngleUnit currentUnit, MomentPerAngleUnit newUnit)
        {
            // Reverse pairs are entered by hand as separate values, not computed as reciprocals.
            // Changing one direction does not update the other; for example, 8850.7457… and
            // 0.0001129848… must stay mutual inverses.
            return MomentPerAngleConversionFactors[currentUnit][newUnit];
        }
    }
}
