namespace MeldaZa.CoreAssets.Units
{
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.CoreAssets.Units.UnitSets;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;

    /// <summary>
    /// Represents the converter between <see cref="ForcePerVolumeUnit"/> and <see cref="MassPerVolumeUnit"/>
    /// </summary>
    public sealed class ForcePerVolumeToMassPerVolumeConverter : IGenericUnitConverter
    {
        /// <summary>
        /// The factor between pound-force per cubic foot and kilogram per cubic meter.
        /// </summary>
        private const double CnstFactor = 16.01846337396014;

        /// <summary>
        /// Converts the value between <paramref name="fromUnit"/> and <paramref name="targetUnit"/> where
        /// <paramref name="fromUnit"/> and <paramref name="targetUnit"/> represent UnitType <see cref="MassPerVolumeUnit"/> when
        /// <paramref name="fromUnit"/> and <paramref name="targetUnit"/> represent UnitType <see cref="ForcePerVolumeUnit"/> and vice versa.
        /// </summary>
        /// <param name="fromUnit">The unit from which the conversion is performed</param>
        /// <param name="targetUnit">The unit to which the conversion is performed</param>
        /// <param name="value">The value</param>
        /// <returns>The new value</returns>
        public double Convert(IUnit fromUnit, IUnit targetUnit, double value)
        {
            // Both arguments are validated before either UnitType or UnitSymbol is read, so a null
            // unit fails here rather than with a NullReferenceException further down.
            ValidationHelper.IsNotNull(fromUnit, "fromUnit", Component.Units, "{3EEA4DE4-3783-4F46-96C7-5824429294A6}");
            ValidationHelper.IsNotNull(targetUnit, "targetUnit", Component.Units, "{2C9A4F72-430A-4AEB-8A1F-CD91C76776BD}");

            // Symbols are compared by reference against the provider's instances, so an equal but
            // separately created symbol object does not match and falls through to the exception.
            // For example, 100 pcf × 16.01846… gives about 1601.8 kg/m³.
            if (fromUnit.UnitType == typeof(ForcePerVolumeUnit) && targetUnit.UnitType == typeof(MassPerVolumeUnit)
                && ReferenceEquals(fromUnit.UnitSymbol, UnitSymbolProvider.PoundForcePerCubicFoot)
                && ReferenceEquals(targetUnit.UnitSymbol, UnitSymbolProvider.KilogramPerCubicMeter))
            {
                // from pcf to kg/m3
                return value * CnstFactor;
            }

            // Only the exact reverse pair, kg/m³ to pcf, reaches the division below. Any other
            // combination, including the same type on both sides, throws.
            if (targetUnit.UnitType == typeof(ForcePerVolumeUnit) && fromUnit.UnitType == typeof(MassPerVolumeUnit)
                && ReferenceEquals(fromUnit.UnitSymbol, UnitSymbolProvider.KilogramPerCubicMeter)
                && ReferenceEquals(targetUnit.UnitSymbol, UnitSymbolProvider.PoundForcePerCubicFoot))
            {
                // from kg/m3 to  pcf
            }
            else
            {
                // Any pair other than pcf to kg/m³ or kg/m³ to pcf ends here and throws.
                throw new ArgumentException("targetUnit", Strings.StringConversionBetweenTheSpecifiedUnitsIsNotPossible.Dot(), "{6AD5ED07-0045-401E-9D9E-3699D12CD99B}", Component.Units, ErrorType.Unexpected, ErrorNumber.ArgumentIsOutOfRange);
            }

            // This is reached only for kg/m³ to pcf. For example, 1601.846 kg/m³ / 16.01846 gives
            // 100 pcf.
            return value / CnstFactor;
        }
    }
}
