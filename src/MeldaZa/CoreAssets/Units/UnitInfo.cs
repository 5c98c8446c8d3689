namespace MeldaZa.CoreAssets.Units
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;

    /// <summary>
    /// Contains some basic unit information and helper methods.
    /// </summary>
    public static class UnitInfo
    {
        /// <summary>
        /// The list of supported unit types.
        /// </summary>
        private static readonly Type[] SupportedUnitTypes =
            {
                typeof(LengthUnit),
                typeof(AreaUnit),
                typeof(ForceUnit),
                typeof(MomentUnit),
                typeof(ForcePerLengthUnit),
                typeof(ForcePerAreaUnit),
                typeof(ForcePerVolumeUnit),
                typeof(AngleUnit),
                typeof(MassPerVolumeUnit),
                typeof(DensityAndUnitWeightUnit),
                typeof(AreaPerLengthUnit),
                typeof(DimensionlessUnit),
                typeof(MomentPerLengthUnit),
                typeof(MomentPerAngleUnit),
                typeof(AreaMomentOfInertiaUnit),
                typeof(MassPerLengthUnit)
            };

        /// <summary>
        /// Returns a list of supported unit types
        /// </summary>
        /// <returns>
        /// The list of the supported unit types.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public static IEnumerable<Type> GetSupportedUnitTypes()
        {
            // Returns the backing array itself, so a caller casting it back to Type[] could modify
            // the shared list.
            return SupportedUnitTypes;
        }

        /// <summary>Checks to see if the unit type is supported.</summary>
        /// <param name="unitType">The unit type.</param>
        /// <returns>True if the unit type is supported, false otherwise.</returns>
        public static bool IsUnitTypeSupported(Type unitType)
        {
            return SupportedUnitTypes.Contains(unitType);
        }

        /// <summary>
        /// Returns a generic list of all units for the specified unit type.
        /// </summary>
        /// <typeparam name="TUnitType">The generic unit type.</typeparam>
        /// <returns>List of unit enums of the specified unit type.</returns>
        public static IList<TUnitType> GetSupportedUnits<TUnitType>()
        {
            // Returns null rather than an empty list for an unsupported type, so callers must
            // check for null.
            var unitType = typeof(TUnitType);
            return IsUnitTypeSupported(unitType)
                    ? Enum.GetValues(unitType).OfType<TUnitType>().ToList()
                    : null;
        }

        /// <summary>
        /// Returns an untyped list of all units of the specified unit type.
        /// </summary>
        /// <param name="unitType">The unit type.</param>
        /// <returns>List of unit enums of the specified unit type.</returns>
        public static IEnumerable GetSupportedUnits(Type unitType)
        {
            // Also returns null for unsupported types. The result is lazy and calls Enum.GetValues
            // on each enumeration.
            return IsUnitTypeSupported(unitType) ? Enum.GetValues(unitType).OfType<Enum>() : null;
        }

        /// <summary>
        /// Determines whether the unit is supported.
        /// </summary>
        /// <param name="unitCode">
        /// The unit code.
        /// </param>
        /// <returns>
        /// <c>TRUE</c> if the unit is supported; otherwise <c>FALSE</c>.
        /// </returns>
        public static bool IsUnitSupported(Enum unitCode)
        {
            // Throws on null instead of returning false.
            ValidationHelper.IsNotNull(unitCode, nameof(unitCode), Infrastructure.Exceptions.Component.Units, "{0A2667F2-31E8-4266-96A2-80E647263A6C}");
            var unitType = unitCode.GetType();
            if (!IsUnitTypeSupported(unitType))
            {
                return false;
            }

            // Linear scan over the defined enum members. This is what rejects out-of-range integer
            // casts.
            foreach (ValueType unit in GetSupportedUnits(unitType))
            {
                // Equals compares by type and value. The type already matches, so only the
                // underlying value decides.
                if (unitCode.Equals(unit))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
