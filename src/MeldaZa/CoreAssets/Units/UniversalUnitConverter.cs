/*
 * Converts numeric values between units of the same physical quantity in two ways. Strongly typed
 * overloads forward straight to one shared converter instance per quantity. An Enum overload
 * validates its arguments and then dispatches on the runtime enum type. The converter fields are
 * created once during static initialization and shared by all callers, and the Converters table
 * wraps each one in a lambda that casts the Enum arguments back to the concrete unit type. The
 * Enum overload's validation relies on UnitInfo, whose supported-type list must stay in step with
 * the Converters keys.
 */
namespace MeldaZa.CoreAssets.Units
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using MeldaZa.CoreAssets.Localizer;

    using ArgumentException = MeldaZa.CoreAssets.Infrastructure.Exceptions.ArgumentException;

    public static class UniversalUnitConverter
    {
        /// <summary>
        /// One instance per quantity, held through its specific interface so the typed overloads
        /// bind to the matching Convert without casts.
        /// </summary>
        private static readonly ILengthConverter LengthConverter = new LengthConverter();

        private static readonly IAreaConverter AreaConverter = new AreaConverter();

        private static readonly IForceConverter ForceConverter = new ForceConverter();

        private static readonly IMomentConverter MomentConverter = new MomentConverter();

        private static readonly IForcePerLengthConverter ForcePerLengthConverter = new ForcePerLengthConverter();

        private static readonly IForcePerAreaConverter ForcePerAreaConverter = new ForcePerAreaConverter();

        private static readonly IForcePerVolumeConverter ForcePerVolumeConverter = new ForcePerVolumeConverter();

        private static readonly IAngleUnitConverter AngleConverter = new AngleConverter();

        private static readonly IMassPerVolumeConverter MassPerVolumeConverter = new MassPerVolumeConverter();

        private static readonly IAreaPerLengthConverter AreaPerLengthConverter = new AreaPerLengthConverter();

        private static readonly IDimensionlessConverter DimensionlessConverter = new DimensionlessConverter();

        private static readonly IMomentPerLengthConverter MomentPerLengthConverter = new MomentPerLengthConverter();

        private static readonly IMomentPerAngleConverter MomentPerAngleConverter = new MomentPerAngleConverter();

        private static readonly IDensityAndUnitWeightConverter DensityAndUnitWeightConverter =
            new DensityAndUnitWeightConverter();

        private static readonly IAreaMomentOfInertiaConverter AreaMomentOfInertiaConverter =
            new AreaMomentOfInertiaConverter();

        /// <summary>
        /// This field has no typed overload below and is reached only through the Enum overload's
        /// table entry.
        /// </summary>
        private static readonly IMassPerLengthConverter MassPerLengthConverter = new MassPerLengthConverter();

        /// <summary>
        /// Maps each unit enum type to a lambda that unboxes both Enum arguments to that type
        /// before calling the shared converter. The lambdas read the static fields when they are
        /// invoked, not when the table is built. Example: the Enum overload called with
        /// AngleUnit.Degree, AngleUnit.Radian and 90 finds the typeof(AngleUnit) entry, casts both
        /// units back to AngleUnit and returns 90 * 0.0174532925199433 = 1.5707963267949.
        /// </summary>
        private static readonly Dictionary<Type, Func<Enum, Enum, double, double>> Converters = new Dictionary<Type, Func<Enum, Enum, double, double>>()
        {
            { typeof(AngleUnit), (currentUnit, targetUnit, currentValue) => AngleConverter.Convert((AngleUnit)currentUnit, (AngleUnit)targetUnit, currentValue) },
            { typeof(AreaPerLengthUnit), (currentUnit, targetUnit, currentValue) => AreaPerLengthConverter.Convert((AreaPerLengthUnit)currentUnit, (AreaPerLengthUnit)targetUnit, currentValue) },
            { typeof(AreaUnit), (currentUnit, targetUnit, currentValue) => AreaConverter.Convert((AreaUnit)currentUnit, (AreaUnit)targetUnit, currentValue) },
            { typeof(DensityAndUnitWeightUnit), (currentUnit, targetUnit, currentValue) => DensityAndUnitWeightConverter.Convert((DensityAndUnitWeightUnit)currentUnit, (DensityAndUnitWeightUnit)targetUnit, currentValue) },
            { typeof(DimensionlessUnit), (currentUnit, targetUnit, currentValue) => DimensionlessConverter.Convert((DimensionlessUnit)currentUnit, (DimensionlessUnit)targetUnit, currentValue) },
            { typeof(ForcePerAreaUnit), (currentUnit, targetUnit, currentValue) => ForcePerAreaConverter.Convert((ForcePerAreaUnit)currentUnit, (ForcePerAreaUnit)targetUnit, currentValue) },
            { typeof(ForcePerLengthUnit), (currentUnit, targetUnit, currentValue) => ForcePerLengthConverter.Convert((ForcePerLengthUnit)currentUnit, (ForcePerLengthUnit)targetUnit, currentValue) },
            { typeof(ForcePerVolumeUnit), (currentUnit, targetUnit, currentValue) => ForcePerVolumeConverter.Convert((ForcePerVolumeUnit)currentUnit, (ForcePerVolumeUnit)targetUnit, currentValue) },
            { typeof(ForceUnit), (currentUnit, targetUnit, currentValue) => ForceConverter.Convert((ForceUnit)currentUnit, (ForceUnit)targetUnit, currentValue) },
            { typeof(LengthUnit), (currentUnit, targetUnit, currentValue) => LengthConverter.Convert((LengthUnit)currentUnit, (LengthUnit)targetUnit, currentValue) },
            { typeof(MassPerVolumeUnit), (currentUnit, targetUnit, currentValue) => MassPerVolumeConverter.Convert((MassPerVolumeUnit)currentUnit, (MassPerVolumeUnit)targetUnit, currentValue) },
            { typeof(MomentPerAngleUnit), (currentUnit, targetUnit, currentValue) => MomentPerAngleConverter.Convert((MomentPerAngleUnit)currentUnit, (MomentPerAngleUnit)targetUnit, currentValue) },
            { typeof(MomentPerLengthUnit), (currentUnit, targetUnit, currentValue) => MomentPerLengthConverter.Convert((MomentPerLengthUnit)currentUnit, (MomentPerLengthUnit)targetUnit, currentValue) },
            { typeof(MomentUnit), (currentUnit, targetUnit, currentValue) => MomentConverter.Convert((MomentUnit)currentUnit, (MomentUnit)targetUnit, currentValue) },
            { typeof(AreaMomentOfInertiaUnit), (currentUnit, targetUnit, currentValue) => AreaMomentOfInertiaConverter.Convert((AreaMomentOfInertiaUnit)currentUnit, (AreaMomentOfInertiaUnit)targetUnit, currentValue) },
            { typeof(MassPerLengthUnit), (currentUnit, targetUnit, currentValue) => MassPerLengthConverter.Convert((MassPerLengthUnit)currentUnit, (MassPerLengthUnit)targetUnit, currentValue) },
        };

        /// <summary>
        /// The typed overloads skip every check the Enum overload makes; equal units pass through
        /// inside the specific converter, and errors for unusable pairs come from that converter.
        /// </summary>
        public static double Convert(LengthUnit fromUnit, LengthUnit targetUnit, double value)
        {
            return LengthConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(AreaUnit fromUnit, AreaUnit targetUnit, double value)
        {
            return AreaConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(ForceUnit fromUnit, ForceUnit targetUnit, double value)
        {
            return ForceConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(MomentUnit fromUnit, MomentUnit targetUnit, double value)
        {
            return MomentConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(ForcePerLengthUnit fromUnit, ForcePerLengthUnit targetUnit, double value)
        {
            return ForcePerLengthConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(ForcePerAreaUnit fromUnit, ForcePerAreaUnit targetUnit, double value)
        {
            return ForcePerAreaConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(ForcePerVolumeUnit fromUnit, ForcePerVolumeUnit targetUnit, double value)
        {
            return ForcePerVolumeConverter.Convert(fromUnit, targetUnit, value);
        }

        /// <summary>
        /// Gives the same result as AngleConverter.Convert: equal units pass through, and Degree to
        /// Radian multiplies by 0.0174532925199433.
        /// </summary>
        public static double Convert(AngleUnit fromUnit, AngleUnit targetUnit, double value)
        {
            return AngleConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(MassPerVolumeUnit fromUnit, MassPerVolumeUnit targetUnit, double value)
        {
            return MassPerVolumeConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(DensityAndUnitWeightUnit fromUnit, DensityAndUnitWeightUnit targetUnit, double value)
        {
            return DensityAndUnitWeightConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(AreaPerLengthUnit fromUnit, AreaPerLengthUnit targetUnit, double value)
        {
            return AreaPerLengthConverter.Convert(fromUnit, targetUnit, value);
        }

        /// <summary>
        /// Example: Percent to ConstantValue with value 40 returns 40 * 0.01, about 0.4.
        /// </summary>
        public static double Convert(DimensionlessUnit fromUnit, DimensionlessUnit targetUnit, double value)
        {
            return DimensionlessConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(MomentPerLengthUnit fromUnit, MomentPerLengthUnit targetUnit, double value)
        {
            return MomentPerLengthConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(MomentPerAngleUnit fromUnit, MomentPerAngleUnit targetUnit, double value)
        {
            return MomentPerAngleConverter.Convert(fromUnit, targetUnit, value);
        }

        public static double Convert(AreaMomentOfInertiaUnit fromUnit, AreaMomentOfInertiaUnit targetUnit, double value)
        {
            return AreaMomentOfInertiaConverter.Convert(fromUnit, targetUnit, value);
        }

        /// <summary>
        /// The checks run in a fixed order, and each failure throws the project's ArgumentException
        /// with a distinct string argument, so a caller or log can tell which check stopped the
        /// call. The supported-type and defined-member checks use ErrorType.ConfigurationError; the
        /// type mismatch and missing converter use ErrorType.Unexpected with ArgumentIsOutOfRange.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public static double Convert(Enum fromUnit, Enum targetUnit, double value)
        {
            // Null units are rejected first, because the GetType calls below would otherwise throw
            // NullReferenceException.
            ValidationHelper.IsNotNull(fromUnit, nameof(fromUnit), Component.Units, "{F46132CA-241B-4D6F-ABC9-09CD4F8F63F5}");
            ValidationHelper.IsNotNull(targetUnit, nameof(targetUnit), Component.Units, "{0E788AAA-B271-4B8B-BF9F-358FDFA3F27A}");
            var fromUnitType = fromUnit.GetType();
            var targetUnitType = targetUnit.GetType();
            // Only the source type is checked against UnitInfo's list; the equality test that
            // follows makes the same hold for the target.
            if (!UnitInfo.IsUnitTypeSupported(fromUnitType))
            {
                throw new ArgumentException("fromUnitType", Strings.StringSpecifiedUnitTypeIsNotSupported.Dot(), "{133D157E-E76C-4F6D-B9BB-C81061637839}", Component.Units, ErrorType.ConfigurationError);
            }

            // Units of different quantities, such as an AngleUnit source with a LengthUnit target,
            // cannot be converted and throw before any lookup.
            if (fromUnitType != targetUnitType)
            {
                throw new ArgumentException(nameof(fromUnit), Strings.StringConversionBetweenTheSpecifiedUnitsIsNotPossible.Dot(), "{6AD5ED07-0045-401E-9D9E-3699D12CD99B}", Component.Units, ErrorType.Unexpected, ErrorNumber.ArgumentIsOutOfRange);
            }

            // IsUnitSupported compares the value with every member the enum defines, so an integer
            // cast to the enum that matches no defined member is rejected here instead of failing
            // in the converter's table lookup.
            if (!UnitInfo.IsUnitSupported(fromUnit))
            {
                throw new ArgumentException(nameof(fromUnit), Strings.StringTheSpecifiedUnitInNotSupported.Dot(), "{331741E9-41EB-4749-9DC0-6E2CA5740D7C}", Component.Units, ErrorType.ConfigurationError);
            }

            // The target gets the same defined-member check on its own, since it can be out of
            // range even when the source is valid.
            if (!UnitInfo.IsUnitSupported(targetUnit))
            {
                throw new ArgumentException(nameof(targetUnit), Strings.StringTheSpecifiedUnitInNotSupported.Dot(), "{C6698A61-54EC-4D2D-95F7-2EBBBA02536D}", Component.Units, ErrorType.ConfigurationError);
            }

            // Every type in UnitInfo's list has an entry in Converters, so this branch is reached
            // only if the two lists drift apart.
            var converter = Converters.GetValueOrDefault(fromUnitType);
            if (converter is null)
            {
                throw new ArgumentException(nameof(fromUnit), Strings.StringConversionBetweenTheSpecifiedUnitsIsNotPossible.Dot(), "{B98EC060-FE5E-48E2-9E32-CAA388B616E7}", Component.Units, ErrorType.Unexpected, ErrorNumber.ArgumentIsOutOfRange);
            }

            // The lambda casts the Enum arguments back to the concrete unit type; the cast cannot
            // fail here because both arguments were confirmed to be of fromUnitType.
            var convert = converter(fromUnit, targetUnit, value);
            return convert;
        }
    }
}
