/*
 * Builds the SI metric unit settings by passing UnitSystem.SIMetric to the base UnitSettings and
 * then giving each quantity category the units it may be shown in. Each category gets an array of
 * Unit objects, and each Unit pairs a unit enum value with one of the inherited value formatters.
 * All units within one category share the same formatter, so switching units within a category
 * keeps the same formatter. All of the setup runs once, in the constructor, so an instance is
 * fully populated as soon as it is created.
 */
namespace App.Units
{
    using MeldaZa.CoreAssets.Units;
    using MeldaZa.CoreAssets.Units.UnitSets;

    /// <summary>Unit System</summary>
    internal sealed class SiMetricUnitDefaults : UnitSettings
    {
        #region Constructors

        /// <summary>
        /// Create an instance of class "SiMetricUnitDefaults".
        /// </summary>
        public SiMetricUnitDefaults() : base(UnitSystem.SIMetric)
        {
            // Direction and DisplacementRotation both measure angles but are separate categories,
            // so directions are offered only in degrees and rotational displacements only in
            // radians.
            Direction.AddUnits(new IUnit[] {
                new Unit(AngleUnit.Degree, OneDecimalDigitUnitValueFormatter)
            });
            DisplacementRotation.AddUnits(new IUnit[] {
                new Unit(AngleUnit.Radian, SevenDecimalDigitsUnitValueFormatter)
            });
            // Translations are given in centimetres and millimetres rather than metres, which
            // suits the small movements this category holds.
            DisplacementTranslation.AddUnits(new IUnit[] {
                new Unit(LengthUnit.Centimeter, FiveDecimalDigitsUnitValueFormatter),
                new Unit(LengthUnit.Millimeter, FiveDecimalDigitsUnitValueFormatter)
            });
            Force.AddUnits(new IUnit[] {
                new Unit(ForceUnit.KiloNewton, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(ForceUnit.Newton, ThreeDecimalDigitsUnitValueFormatter)
            });
            ForcePerUnitLength.AddUnits(new IUnit[] {
                new Unit(ForcePerLengthUnit.KiloNewtonPerMeter, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerLengthUnit.NewtonPerMeter, ThreeDecimalDigitsUnitValueFormatter)
            });
            // Spring stiffness uses the same ForcePerLengthUnit enum as ForcePerUnitLength but in
            // its own category, with larger units (MN/m) and a different formatter.
            LinearSpringStiffness.AddUnits(new IUnit[] {
                new Unit(ForcePerLengthUnit.MegaNewtonPerMeter, TwoDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerLengthUnit.KiloNewtonPerMeter, TwoDecimalDigitsUnitValueFormatter)
            });
            // Kilonewton per square metre and kilopascal are the same magnitude (1 kN/m² = 1 kPa),
            // so these two entries give the same number under different labels.
            ForcePerUnitArea.AddUnits(new IUnit[] {
                new Unit(ForcePerAreaUnit.KiloNewtonPerSquareMeter, FourDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerAreaUnit.Kilopascal, FourDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerAreaUnit.Pascal, FourDecimalDigitsUnitValueFormatter)
            });
            // SoilModulus uses force per volume, not the force per area of the stress categories.
            SoilModulus.AddUnits(new IUnit[] {
                new Unit(ForcePerVolumeUnit.MegaNewtonPerCubicMeter, OneDecimalDigitUnitValueFormatter),
                new Unit(ForcePerVolumeUnit.KiloNewtonPerCubicMeter, OneDecimalDigitUnitValueFormatter)
            });
            // SoilStress offers the same three pressure units as ForcePerUnitArea, but MPa takes
            // the place of Pa and the formatter is different.
            SoilStress.AddUnits(new IUnit[] {
                new Unit(ForcePerAreaUnit.MegaPascal, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerAreaUnit.Kilopascal, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerAreaUnit.KiloNewtonPerSquareMeter, ThreeDecimalDigitsUnitValueFormatter)
            });
            MaterialDensity.AddUnits(new IUnit[] {
                new Unit(MassPerVolumeUnit.KilogramPerCubicMeter, OneDecimalDigitUnitValueFormatter)
            });
            // The density flag is set only after MaterialDensity has been filled in.
            IsMaterialDensitySupported = true;
            MaterialModulus.AddUnits(new IUnit[] {
                new Unit(ForcePerAreaUnit.GigaPascal, OneDecimalDigitUnitValueFormatter),
                new Unit(ForcePerAreaUnit.MegaPascal, OneDecimalDigitUnitValueFormatter)
            });
            MaterialStrength.AddUnits(new IUnit[] {
                new Unit(ForcePerAreaUnit.MegaPascal, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerAreaUnit.Kilopascal, ThreeDecimalDigitsUnitValueFormatter)
            });
            // A strain of 0.0025 as ConstantValue reads 0.25 in Percent and 2.5 in PerMille.
            MaterialStrain.AddUnits(new IUnit[] {
                new Unit(DimensionlessUnit.ConstantValue, FourDecimalDigitsUnitValueFormatter),
                new Unit(DimensionlessUnit.Percent, FourDecimalDigitsUnitValueFormatter),
                new Unit(DimensionlessUnit.PerMille, FourDecimalDigitsUnitValueFormatter)
            });
            MaterialStress.AddUnits(new IUnit[] {
                new Unit(ForcePerAreaUnit.MegaPascal, TwoDecimalDigitsUnitValueFormatter),
                new Unit(ForcePerAreaUnit.Kilopascal, TwoDecimalDigitsUnitValueFormatter)
            });
            // MaterialWeight is a weight per volume in kN/m³, while MaterialDensity above is a
            // mass per volume in kg/m³.
            MaterialWeight.AddUnits(new IUnit[] {
                new Unit(ForcePerVolumeUnit.KiloNewtonPerCubicMeter, OneDecimalDigitUnitValueFormatter)
            });
            Moment.AddUnits(new IUnit[] {
                new Unit(MomentUnit.KiloNewtonMeter, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MomentUnit.NewtonMeter, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MomentUnit.NewtonMillimeter, ThreeDecimalDigitsUnitValueFormatter)
            });
            MomentPerUnitLength.AddUnits(new IUnit[] {
                new Unit(MomentPerLengthUnit.KiloNewtonMeterPerMeter, TwoDecimalDigitsUnitValueFormatter),
                new Unit(MomentPerLengthUnit.NewtonMeterPerMeter, TwoDecimalDigitsUnitValueFormatter)
            });
            // PoissonRatio and LoadCaseCoefficient each get only the dimensionless ConstantValue,
            // so they have no alternative unit.
            PoissonRatio.AddUnits(new IUnit[] {
                new Unit(DimensionlessUnit.ConstantValue, ThreeDecimalDigitsUnitValueFormatter)
            });
            // Reinforcement areas show two decimal places in either unit, so a bar area of 3.14 cm²
            // or 314.16 mm² keeps its fractional digits.
            ReinforcementArea.AddUnits(new IUnit[] {
                new Unit(AreaUnit.CentimeterSquared, TwoDecimalDigitsUnitValueFormatter),
                new Unit(AreaUnit.MillimeterSquared, TwoDecimalDigitsUnitValueFormatter)
            });
            // Per-length reinforcement areas use ZeroDecimalDigitUnitValueFormatter, unlike the
            // single areas above. With 100 mm² = 1 cm², the same value in cm²/m shows 100 times
            // fewer digits.
            ReinforcementAreaPerUnitLength.AddUnits(new IUnit[] {
                new Unit(AreaPerLengthUnit.CentimeterSquaredPerMeter, ZeroDecimalDigitUnitValueFormatter),
                new Unit(AreaPerLengthUnit.MillimeterSquaredPerMeter, ZeroDecimalDigitUnitValueFormatter)
            });
            // A ratio of 0.015 as ConstantValue reads 1.5 as Percent.
            ReinforcementRatio.AddUnits(new IUnit[] {
                new Unit(DimensionlessUnit.ConstantValue, TwoDecimalDigitsUnitValueFormatter),
                new Unit(DimensionlessUnit.Percent, TwoDecimalDigitsUnitValueFormatter)
            });
            RotationalSpringStiffness.AddUnits(new IUnit[] {
                new Unit(MomentPerAngleUnit.MegaNewtonMeterPerRadian, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(MomentPerAngleUnit.KiloNewtonMeterPerRadian, ThreeDecimalDigitsUnitValueFormatter)
            });
            // Section dimensions use ZeroDecimalDigitUnitValueFormatter in cm and mm.
            // Whole-structure dimensions below use ThreeDecimalDigitsUnitValueFormatter in m and
            // cm.
            SectionDimension.AddUnits(new IUnit[] {
                new Unit(LengthUnit.Centimeter, ZeroDecimalDigitUnitValueFormatter),
                new Unit(LengthUnit.Millimeter, ZeroDecimalDigitUnitValueFormatter)
            });
            StructureDimension.AddUnits(new IUnit[] {
                new Unit(LengthUnit.Meter, ThreeDecimalDigitsUnitValueFormatter),
                new Unit(LengthUnit.Centimeter, ThreeDecimalDigitsUnitValueFormatter)
            });
            LoadCaseCoefficient.AddUnits(new IUnit[] {
                new Unit(DimensionlessUnit.ConstantValue, ThreeDecimalDigitsUnitValueFormatter)
            });
            // This category also uses kg/m³, like MaterialDensity, but through the
            // DensityAndUnitWeightUnit enum rather than MassPerVolumeUnit.
            DensityAndUnitWeightUnitSet.AddUnits(new IUnit[] {
                new Unit(DensityAndUnitWeightUnit.KilogramPerCubicMeter, OneDecimalDigitUnitValueFormatter)
            });
        }

        #endregion
    }
}
