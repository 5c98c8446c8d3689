namespace MeldaZa.CoreAssets.Units
{
    /// <summary>
    /// Converts a value given in one unit of a kind into another unit of the same kind.
    /// </summary>
    public interface IUnitConverter<in TUnit>
    {
        double Convert(TUnit currentUnit, TUnit newUnit, double currentValue);
    }

    /// <summary>Converts values between <see cref="AngleUnit"/> members.</summary>
    public interface IAngleUnitConverter : IUnitConverter<AngleUnit>
    {
    }

    /// <summary>Converts values between <see cref="AreaMomentOfInertiaUnit"/> members.</summary>
    public interface IAreaMomentOfInertiaConverter : IUnitConverter<AreaMomentOfInertiaUnit>
    {
    }

    /// <summary>Converts values between <see cref="AreaPerLengthUnit"/> members.</summary>
    public interface IAreaPerLengthConverter : IUnitConverter<AreaPerLengthUnit>
    {
    }

    /// <summary>Converts values between <see cref="DensityAndUnitWeightUnit"/> members.</summary>
    public interface IDensityAndUnitWeightConverter : IUnitConverter<DensityAndUnitWeightUnit>
    {
    }

    /// <summary>Converts values between <see cref="DimensionlessUnit"/> members.</summary>
    public interface IDimensionlessConverter : IUnitConverter<DimensionlessUnit>
    {
    }

    /// <summary>Converts values between <see cref="ForcePerAreaUnit"/> members.</summary>
    public interface IForcePerAreaConverter : IUnitConverter<ForcePerAreaUnit>
    {
    }

    /// <summary>Converts values between <see cref="MassPerLengthUnit"/> members.</summary>
    public interface IMassPerLengthConverter : IUnitConverter<MassPerLengthUnit>
    {
    }

    /// <summary>Converts values between <see cref="MassPerVolumeUnit"/> members.</summary>
    public interface IMassPerVolumeConverter : IUnitConverter<MassPerVolumeUnit>
    {
    }

    /// <summary>Converts values between <see cref="MomentPerAngleUnit"/> members.</summary>
    public interface IMomentPerAngleConverter : IUnitConverter<MomentPerAngleUnit>
    {
    }

    /// <summary>Converts values between <see cref="MomentPerLengthUnit"/> members.</summary>
    public interface IMomentPerLengthConverter : IUnitConverter<MomentPerLengthUnit>
    {
    }

    /// <summary>Converts values between <see cref="LengthUnit"/> members.</summary>
    public interface ILengthConverter : IUnitConverter<LengthUnit>
    {
    }

    /// <summary>Converts values between <see cref="AreaUnit"/> members.</summary>
    public interface IAreaConverter : IUnitConverter<AreaUnit>
    {
    }

    /// <summary>Converts values between <see cref="ForceUnit"/> members.</summary>
    public interface IForceConverter : IUnitConverter<ForceUnit>
    {
    }

    /// <summary>Converts values between <see cref="MomentUnit"/> members.</summary>
    public interface IMomentConverter : IUnitConverter<MomentUnit>
    {
    }

    /// <summary>Converts values between <see cref="ForcePerLengthUnit"/> members.</summary>
    public interface IForcePerLengthConverter : IUnitConverter<ForcePerLengthUnit>
    {
    }

    /// <summary>Converts values between <see cref="ForcePerVolumeUnit"/> members.</summary>
    public interface IForcePerVolumeConverter : IUnitConverter<ForcePerVolumeUnit>
    {
    }
}
