/*
 * Converts moment-per-length values between the units of MomentPerLengthUnit using one static
 * two-level lookup table, where the outer key is the source unit and the inner key is the target
 * unit. Convert only consults that table when the units differ, through the public static
 * MomentPerLengthConversionFactor, which other code can also call directly to get a bare factor.
 * The table is built once in the static initializer and is only read afterwards, so instances hold
 * no state of their own. Rows that pair a force with a moment-per-length of matching scale carry
 * identical factors, because N·m/m reduces to N, in·lbf/in to lbf and ft·kip/ft to kip. For
 * example, Newton and NewtonMeterPerMeter map 1.0 to each other.
 */
namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the converter between <see cref="MomentPerLengthUnit"/>.
    /// </summary>
    public sealed class MomentPerLengthConverter : IUnitConverter<MomentPerLengthUnit>, IMomentPerLengthConverter
    {
        /// <summary>
        /// The conversion factors between <see cref="MomentPerLengthUnit"/>.
        /// </summary>
        private static readonly IDictionary<MomentPerLengthUnit, IDictionary<MomentPerLengthUnit, double>> MomentPerLengthConversionFactors =
            new Dictionary<MomentPerLengthUnit, IDictionary<MomentPerLengthUnit, double>>
                {
                    { MomentPerLengthUnit.Newton, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 1.0 },
                            { MomentPerLengthUnit.KiloNewton, 0.001 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 1.0 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 0.001 },
                            { MomentPerLengthUnit.PoundForce, 0.2248089430997104938455315368458486 },
                            { MomentPerLengthUnit.KiloPoundForce, 0.0002248089430997104938455315368458486 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, .2248089430997104938455315368458486 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 0.0002248089430997104938455315368458486 }
                        }
                    },
                    { MomentPerLengthUnit.KiloNewton, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 1000.0 },
                            { MomentPerLengthUnit.KiloNewton, 1.0 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 1000.0 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 1.0 },
                            { MomentPerLengthUnit.PoundForce, 224.8089430997104938455315368458486 },
                            { MomentPerLengthUnit.KiloPoundForce, 0.2248089430997104938455315368458486 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, 224.8089430997104938455315368458486 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 0.2248089430997104938455315368458486 }
                        }
                    },
                    { MomentPerLengthUnit.NewtonMeterPerMeter, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 1.0 },
                            { MomentPerLengthUnit.KiloNewton, 0.001 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 1.0 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 0.001 },
                            { MomentPerLengthUnit.PoundForce, 0.2248089430997104938455315368458486 },
                            { MomentPerLengthUnit.KiloPoundForce, 0.0002248089430997104938455315368458486 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, .2248089430997104938455315368458486 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 0.0002248089430997104938455315368458486 }
                        }
                    },
                    { MomentPerLengthUnit.KiloNewtonMeterPerMeter, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 1000.0 },
                            { MomentPerLengthUnit.KiloNewton, 1.0 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 1000.0 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 1.0 },
                            { MomentPerLengthUnit.PoundForce, 224.8089430997104938455315368458486 },
                            { MomentPerLengthUnit.KiloPoundForce, 0.2248089430997104938455315368458486 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, 224.8089430997104938455315368458486 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 0.2248089430997104938455315368458486 }
                        }
                    },
                    { MomentPerLengthUnit.PoundForce, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 4.4482216152605 },
                            { MomentPerLengthUnit.KiloNewton, 0.0044482216152605 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 4.4482216152605 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 0.0044482216152605 },
                            { MomentPerLengthUnit.PoundForce, 1.0 },
                            { MomentPerLengthUnit.KiloPoundForce, 0.001 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, 1.0 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 0.001 }
                        }
                    },
                    { MomentPerLengthUnit.KiloPoundForce, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 4448.2216152605 },
                            { MomentPerLengthUnit.KiloNewton, 4.4482216152605 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 4448.2216152605 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 4.4482216152605 },
                            { MomentPerLengthUnit.PoundForce, 1000.0 },
                            { MomentPerLengthUnit.KiloPoundForce, 1.0 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, 1000.0 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 1.0 }
                        }
                    },
                    { MomentPerLengthUnit.InchPoundForcePerInch, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 4.4482216152605 },
                            { MomentPerLengthUnit.KiloNewton, 0.0044482216152605 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 4.4482216152605 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 0.0044482216152605 },
                            { MomentPerLengthUnit.PoundForce, 1.0 },
                            { MomentPerLengthUnit.KiloPoundForce, 0.001 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, 1.0 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 0.001 }
                        }
                    },
                    { MomentPerLengthUnit.FootKiloPoundForcePerFoot, new Dictionary<MomentPerLengthUnit, double>
                        {
                            { MomentPerLengthUnit.Newton, 4448.2216152605 },
                            { MomentPerLengthUnit.KiloNewton, 4.4482216152605 },
                            { MomentPerLengthUnit.NewtonMeterPerMeter, 4448.2216152605 },
                            { MomentPerLengthUnit.KiloNewtonMeterPerMeter, 4.4482216152605 },
                            { MomentPerLengthUnit.PoundForce, 1000.0 },
                            { MomentPerLengthUnit.KiloPoundForce, 1.0 },
                            { MomentPerLengthUnit.InchPoundForcePerInch, 1000.0 },
                            { MomentPerLengthUnit.FootKiloPoundForcePerFoot, 1.0 }
                        }
                    },
                };

        /// <summary>
        /// Converts the value between <see cref="MomentPerLengthUnit"/>.
        /// </summary>
        /// <param name="currentUnit">The unit of moment per length.</param>
        /// <param name="newUnit">The unit of moment per length.</param>
        /// <param name="currentValue">The moment per length.</param>
        /// <returns>The new moment per length.</returns>
        public double Convert(MomentPerLengthUnit currentUnit, MomentPerLengthUnit newUnit, double currentValue)
        {
            // Starting from the input means the same-unit path returns the value untouched,
            // without a table lookup. That path still succeeds for a unit value that has no row in
            // the table, where a lookup would throw.
            var newValue = currentValue;
            // The enum comparison is what lets identical units bypass the dictionary. Removing it
            // would still give the same numeric result for units listed in the table, since every
            // diagonal entry is 1.0. It would, however, make unlisted units throw even when no
            // conversion is needed.
            if (currentUnit != newUnit)
            {
                // The result is a single multiplication by the source-to-target factor. For
                // example, converting 2 KiloNewton to PoundForce multiplies by 224.8089430997105
                // and gives about 449.6178862. NaN or infinite inputs pass through this
                // multiplication following normal floating-point rules.
                newValue *= MomentPerLengthConversionFactor(currentUnit, newUnit);
            }

            // The result is either the original value or the scaled value. No rounding or range
            // check is applied, so the precision is whatever the double factor and the
            // multiplication give.
            return newValue;
        }

        /// <summary>
        /// Gets the conversion factor between the specified moment per length types.
        /// </summary>
        /// <param name="currentUnit">Represents the current unit of moment per length.</param>
        /// <param name="newUnit">Represents the new unit of moment per length.</param>
        /// <returns>The conversion factor between the specified moment per length types.</returns>
        public static double MomentPerLengthConversionFactor(MomentPerLengthUnit currentUnit, MomentPerLengthUnit newUnit)
        {
            // The first indexer selects the source row and the second selects the target column,
            // so the argument order matters. For example, (KiloPoundForce, Newton) yields
            // 4448.2216152605, and 1.5 kip converts to about 6672.3324 N, while the swapped order
            // yields the reciprocal row's value. Both indexers throw KeyNotFoundException if
            // either unit is absent from the table, and the exception is not caught here. Any new
            // MomentPerLengthUnit member therefore needs its own row plus a column in every
            // existing row.
            return MomentPerLengthConversionFactors[currentUnit][newUnit];
        }
    }
}
