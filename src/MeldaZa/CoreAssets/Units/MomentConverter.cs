namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Converts values between the <see cref="MomentUnit"/> members.
    /// </summary>
    public sealed class MomentConverter : IUnitConverter<MomentUnit>, IMomentConverter
    {
        /// <summary>
        /// The size of one unit in newton meters. A value in one unit times its factor, divided by the
        /// factor of the other unit, gives the value in the other unit.
        /// </summary>
        private static readonly Dictionary<MomentUnit, double> FactorsToBaseUnit = new Dictionary<MomentUnit, double>
            {
                { MomentUnit.NewtonMillimeter, 0.001 },
                { MomentUnit.NewtonMeter, 1.0 },
                { MomentUnit.KiloNewtonMeter, 1000.0 },
                { MomentUnit.InchPoundForce, 0.1129848290276167 },
                { MomentUnit.InchKiloPoundForce, 112.9848290276167 },
                { MomentUnit.FootPoundForce, 1.3558179483314004 },
                { MomentUnit.FootKiloPoundForce, 1355.8179483314004 },
            };

        /// <summary>The factor that turns a value in <paramref name="currentUnit"/> into <paramref name="newUnit"/>.</summary>
        public static double GetMomentConversionFactor(MomentUnit currentUnit, MomentUnit newUnit)
        {
            return FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }

        /// <summary>Converts <paramref name="currentValue"/> from <paramref name="currentUnit"/> to <paramref name="newUnit"/>.</summary>
        public double Convert(MomentUnit currentUnit, MomentUnit newUnit, double currentValue)
        {
            if (currentUnit == newUnit)
            {
                return currentValue;
            }

            return currentValue * FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }
    }
}
