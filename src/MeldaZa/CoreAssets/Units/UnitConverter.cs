/*
 * Provides one generic converter that builds the matching specific converter for its unit enum
 * once per instance and forwards every Convert call to it. The static table maps each supported
 * unit type to a factory. The constructor picks the factory by typeof(TUnit) and throws if none
 * yields a converter, so a constructed instance always holds one.
 */
namespace MeldaZa.CoreAssets.Units
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using MeldaZa.CoreAssets.Infrastructure.Extensions;
    using MeldaZa.CoreAssets.Localizer;

    public sealed class UnitConverter<TUnit> : IUnitConverter<TUnit>
        where TUnit : struct, IComparable
    {
        /// <summary>
        /// Keyed by the closed TUnit type. For an entry to work, its converter must implement
        /// IUnitConverter of the key type; otherwise the as cast yields null. A unit type with no
        /// entry here cannot be used through this class.
        /// </summary>
        private static readonly Dictionary<Type, Func<IUnitConverter<TUnit>>> ConvertersFactory = new Dictionary<Type, Func<IUnitConverter<TUnit>>>()
        {
            { typeof(LengthUnit), () => new LengthConverter() as IUnitConverter<TUnit> },
            { typeof(AreaUnit), () => new AreaConverter() as IUnitConverter<TUnit> },
            { typeof(ForceUnit), () => new ForceConverter() as IUnitConverter<TUnit> },
            { typeof(MomentUnit), () => new MomentConverter() as IUnitConverter<TUnit> },
            { typeof(ForcePerLengthUnit), () => new ForcePerLengthConverter() as IUnitConverter<TUnit> },
            { typeof(ForcePerAreaUnit), () => new ForcePerAreaConverter() as IUnitConverter<TUnit> },
            { typeof(ForcePerVolumeUnit), () => new ForcePerVolumeConverter() as IUnitConverter<TUnit> },
            { typeof(AngleUnit), () => new AngleConverter() as IUnitConverter<TUnit> },
            { typeof(MassPerVolumeUnit), () => new MassPerVolumeConverter() as IUnitConverter<TUnit> },
            { typeof(DensityAndUnitWeightUnit), () => new DensityAndUnitWeightConverter() as IUnitConverter<TUnit> },
            { typeof(AreaPerLengthUnit), () => new AreaPerLengthConverter() as IUnitConverter<TUnit> },
            { typeof(DimensionlessUnit), () => new DimensionlessConverter() as IUnitConverter<TUnit> },
            { typeof(MomentPerAngleUnit), () => new MomentPerAngleConverter() as IUnitConverter<TUnit> },
            { typeof(MomentPerLengthUnit), () => new MomentPerLengthConverter() as IUnitConverter<TUnit> },
            { typeof(AreaMomentOfInertiaUnit), () => new AreaMomentOfInertiaConverter() as IUnitConverter<TUnit> },
            { typeof(MassPerLengthUnit), () => new MassPerLengthConverter() as IUnitConverter<TUnit> },
        };

        private readonly IUnitConverter<TUnit> genericUnitConverter;

        public UnitConverter()
        {
            // An unregistered TUnit finds no factory and leaves the field null.
            var converterFactory = ConvertersFactory.GetValueOrDefault(typeof(TUnit));
            if (!(converterFactory is null))
            {
                this.genericUnitConverter = converterFactory();
            }

            // This also catches a factory whose as cast produced null, so Convert never runs on a
            // null converter.
            if (this.genericUnitConverter is null)
            {
                throw new InvalidOperationException(Strings.StringSpecifiedUnitTypeIsNotSupported.Dot());
            }
        }

        public double Convert(TUnit currentUnit, TUnit newUnit, double currentValue)
        {
            // Nothing is validated here; unit checks and failures for unusable pairs come from the
            // specific converter.
            return this.genericUnitConverter.Convert(currentUnit, newUnit, currentValue);
        }
    }
}
