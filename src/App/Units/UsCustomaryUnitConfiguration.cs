/*
 * Builds the US customary unit catalogue by passing that unit system to the base class and then
 * filling each quantity's unit set with the US units offered for it. Each Unit pairs a unit
 * enumeration value with a formatter inherited from the base class, and that formatter sets how
 * many decimal digits are shown. Units are added in the array order written here. Material density
 * is switched off with a flag, and density and unit weight are given their own set at the end.
 */
using MeldaZa.CoreAssets.Units.UnitSets;

namespace App.Units
{
    /// <summary>
    /// US unit set class.
    /// </summary>
    /// <seealso cref="App.Units.UnitSettings" />
    internal sealed class UsCustomaryUnitConfiguration : UnitSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsCustomaryUnitConfiguration"/> class.
        /// </summary>
        public UsCustomaryUnitConfiguration()
            : base(MeldaZa.CoreAssets.Units.UnitSystem.USCustomary)
        {
            // direction
            Direction.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.AngleUnit.Degree, OneDecimalDigitUnitValueFormatter),
            });

            // Displacement
            DisplacementRotation.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.AngleUnit.Radian, SevenDecimalDigitsUnitValueFormatter),
            });
            // Translations get five decimal digits in inch and point, finer than the two digits
            // used for section and structure dimensions below. Rotations above get seven digits
            // because a radian is a large angle step.
            DisplacementTranslation.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.Inch, FiveDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.Point, FiveDecimalDigitsUnitValueFormatter),

            });

            // Kip and pound-force share three decimal digits, so the same value reads with equal
            // precision whichever unit is picked.
            Force.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForceUnit.KiloPoundForce, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForceUnit.PoundForce, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Force per length offers per-foot and per-inch units here but no kip per inch. The
            // spring stiffness set below adds that unit.
            ForcePerUnitLength.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerLengthUnit.KiloPoundForcePerFoot, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerLengthUnit.PoundForcePerFoot, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerLengthUnit.PoundForcePerInch, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Reuses the ForcePerLengthUnit values from force per length but with two decimal
            // digits. The formatter is tied to each Unit instance, so one unit can display
            // differently in different quantities.
            LinearSpringStiffness.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerLengthUnit.KiloPoundForcePerFoot, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerLengthUnit.PoundForcePerFoot, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerLengthUnit.KiloPoundForcePerInch, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerLengthUnit.PoundForcePerInch, TwoDecimalDigitsUnitValueFormatter),
            });

            // Distributed area loads are listed only in per-square-foot units. Soil stress and the
            // material sets below lead with per-square-inch units instead.
            ForcePerUnitArea.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareFoot, FourDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.PoundForcePerSquareFoot, FourDecimalDigitsUnitValueFormatter),
            });

            // Soil modulus is force per volume, kip or pound per cubic foot, at three decimal
            // digits.
            SoilModulus.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerVolumeUnit.KiloPoundForcePerCubicFoot, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerVolumeUnit.PoundForcePerCubicFoot, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Mixes per-square-inch units with kip per square foot, so soil stress can be entered
            // in either length basis.
            SoilStress.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareInch, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.PoundForcePerSquareInch, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareFoot, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Marks material density as unsupported for this system, and no material density set
            // is filled here. Density-type values are offered through the density and unit weight
            // set at the end.
            IsMaterialDensitySupported = false;

            // The material modulus, strength and stress sets all list the same three
            // ForcePerAreaUnit values and differ only in precision: one digit for modulus, four
            // for strength and two for stress.
            MaterialModulus.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareInch, OneDecimalDigitUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.PoundForcePerSquareInch, OneDecimalDigitUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareFoot, OneDecimalDigitUnitValueFormatter),
            });

            // Strength keeps four decimal digits, the finest of the three material pressure sets.
            MaterialStrength.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareInch, FourDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.PoundForcePerSquareInch, FourDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareFoot, FourDecimalDigitsUnitValueFormatter),
            });

            // Strain is dimensionless, offered as a plain value, percent or per mille. For
            // example, 0.0015 reads as 0.15 percent or 1.5 per mille.
            MaterialStrain.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.DimensionlessUnit.ConstantValue, FourDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.DimensionlessUnit.Percent, FourDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.DimensionlessUnit.PerMille, FourDecimalDigitsUnitValueFormatter),
            });

            // Stress uses the same units as modulus and strength, at two decimal digits.
            MaterialStress.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareInch, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.PoundForcePerSquareInch, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.ForcePerAreaUnit.KiloPoundForcePerSquareFoot, TwoDecimalDigitsUnitValueFormatter),
            });

            // Material weight has one unit, pound-force per cubic foot.
            MaterialWeight.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.ForcePerVolumeUnit.PoundForcePerCubicFoot, TwoDecimalDigitsUnitValueFormatter),
            });

            // Moment covers every pairing of the foot and inch lever arms with kip and
            // pound-force, four units in all, at three digits.
            Moment.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.MomentUnit.FootKiloPoundForce, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.MomentUnit.FootPoundForce, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.MomentUnit.InchKiloPoundForce, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.MomentUnit.InchPoundForce, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Only two moment per length units are offered, each matching the lever-arm length to
            // the length it is spread over.
            MomentPerUnitLength.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.MomentPerLengthUnit.FootKiloPoundForcePerFoot, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.MomentPerLengthUnit.InchPoundForcePerInch, TwoDecimalDigitsUnitValueFormatter),
            });

            // Poisson's ratio has a single dimensionless plain-value unit.
            PoissonRatio.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.DimensionlessUnit.ConstantValue, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Reinforcement area uses square inches only.
            ReinforcementArea.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.AreaUnit.InchSquared, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Area per length is given per foot or per inch of member length.
            ReinforcementAreaPerUnitLength.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.AreaPerLengthUnit.InchSquaredPerFoot, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.AreaPerLengthUnit.InchSquaredPerInch, ThreeDecimalDigitsUnitValueFormatter),
            });

            // The ratio can be shown as a plain fraction or a percent, so 0.02 reads as 2 percent.
            ReinforcementRatio.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.DimensionlessUnit.ConstantValue, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.DimensionlessUnit.Percent, TwoDecimalDigitsUnitValueFormatter),
            });

            // Rotational stiffness is moment per radian, with kip-foot and pound-inch variants.
            RotationalSpringStiffness.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.MomentPerAngleUnit.FootKiloPoundForcePerRadian, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.MomentPerAngleUnit.InchPoundForcePerRadian, ThreeDecimalDigitsUnitValueFormatter),
            });

            // Section sizes use the precise feet-and-inches formatter, while structure dimensions
            // below use the rough one, for the same FootInch unit.
            SectionDimension.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.Foot, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.Inch, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.FootInch, PreciseFootInchUnitValueFormatter),
            });

            // Structure dimensions add yards, a unit section dimensions do not offer.
            StructureDimension.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.Yard, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.Foot, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.Inch, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MeldaZa.CoreAssets.Units.LengthUnit.FootInch, RoughFootInchUnitValueFormatter),
            });

            // Load case coefficients are unitless factors shown to three decimal digits.
            LoadCaseCoefficient.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.DimensionlessUnit.ConstantValue, ThreeDecimalDigitsUnitValueFormatter),
            });

            #region Density and unit weight
            // Uses the DensityAndUnitWeightUnit form of pound-force per cubic foot. MaterialWeight
            // above holds the same quantity under ForcePerVolumeUnit.
            DensityAndUnitWeightUnitSet.AddUnits(new IUnit[]
            {
                new Unit(MeldaZa.CoreAssets.Units.DensityAndUnitWeightUnit.PoundForcePerCubicFoot, TwoDecimalDigitsUnitValueFormatter),
            });
            #endregion
        }
    }
}
