namespace MeldaZa.CoreAssets.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// Converts values between the <see cref="ForceUnit"/> members.
    /// </summary>
    public sealed class ForceConverter : IUnitConverter<ForceUnit>, IForceConverter
    {
        /// <summary>
        /// The size of one unit in newtons. A value in one unit times its factor, divided by the
        /// factor of the other unit, gives the value in the other unit.
        /// </summary>
        private static readonly Dictionary<ForceUnit, double> FactorsToBaseUnit = new Dictionary<ForceUnit, double>
            {
                { ForceUnit.Newton, 1.0 },
                { ForceUnit.KiloNewton, 1000.0 },
                { ForceUnit.PoundForce, 4.4482216152605 },
                { ForceUnit.KiloPoundForce, 4448.2216152605 },
            };

        /// <summary>The factor that turns a value in <paramref name="currentUnit"/> into <paramref name="newUnit"/>.</summary>
        public static double GetForceConversionFactor(ForceUnit currentUnit, ForceUnit newUnit)
        {
            return FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }

        /// <summary>Converts <paramref name="currentValue"/> from <paramref name="currentUnit"/> to <paramref name="newUnit"/>.</summary>
        public double Convert(ForceUnit currentUnit, ForceUnit newUnit, double currentValue)
        {
            if (currentUnit == newUnit)
            {
                return currentValue;
            }

            return currentValue * FactorsToBaseUnit[currentUnit] / FactorsToBaseUnit[newUnit];
        }
    }
}
