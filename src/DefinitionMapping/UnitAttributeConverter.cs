/*
 * Builds a ModelAttributes record holding a unit symbol name and a display precision for each
 * modelled quantity, for either SI metric or US customary units. Each entry comes from a unit
 * definition object, from which the unit set chosen for that quantity and system is taken;
 * LoadCaseCoefficient instead uses the definition's default unit. Both builders fill the same set
 * of properties, only listed in a different order, so a property added to one must also be added
 * to the other.
 */
namespace DefinitionMapping {
    using System;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Units;
    using MeldaZa.CoreAssets.Units.UnitSets;

    internal static class UnitAttributeConverter {
        /// <summary>
        /// Each call creates fresh definition objects and a new ModelAttributes instance, so
        /// callers can change the result without affecting later calls.
        /// </summary>
        public static ModelAttributes GetAttributesForUnitSystem( UnitSystem unitSystem ) {
            // Only the two known systems are handled; any other value, including a newly added
            // enum member, throws ArgumentOutOfRangeException naming the parameter, so a new
            // system needs its own case and builder.
            switch ( unitSystem ) {
                case UnitSystem.SIMetric: {
                    return CreateSIMetricAttributes();
                }
                case UnitSystem.USCustomary: {
                    return CreateUSCustomaryAttributes();
                }
                default:
                    throw new ArgumentOutOfRangeException( "unitSystem" );
            }
        }
        /// <summary>
        /// Finds the requested unit in the definition's unit set and keeps just its symbol name and
        /// formatter precision; the unit itself and any conversion factor are dropped, so the
        /// result only describes how values are labelled and rounded. For example, SlabThickness
        /// with LengthUnit.Inch yields the inch symbol name together with the precision that the
        /// inch formatter of that definition uses.
        /// </summary>
        private static AttributeData MyConvert( DefinitionAttribute definition, Enum unit ) {
            // The enum passed must be a unit belonging to this definition's set, such as a length
            // unit for a length quantity.
            var u = definition.UnitSet.GetUnit( unit );
            return new AttributeData( u.UnitSymbol.Name, u.UnitValueFormatter.Precision );
        }
        /// <summary>
        /// Used where no specific unit is chosen; in both systems this applies only to
        /// LoadCaseCoefficient.
        /// </summary>
        private static AttributeData MyConvert( DefinitionAttribute definition ) {
            var u = definition.DefaultUnit;
            // The precision comes from the default unit's own formatter, so it follows whatever
            // default that definition carries.
            return new AttributeData( u.UnitSymbol.Name, u.UnitValueFormatter.Precision );
        }
        /// <summary>
        /// US customary choices: most lengths are in inches, but GeometryDimension and PilesLength
        /// are in feet; forces and moments use the kip family; surface loads and both stress
        /// entries use pound-force units, while strengths and Young's moduli use kips per square
        /// inch. Density is given as pound-force per cubic foot, a unit weight. Rotation stays in
        /// radians and strains stay dimensionless, the same as in the metric builder.
        /// </summary>
        private static ModelAttributes CreateUSCustomaryAttributes() {
            // The US attributes are read from UnitValidationRules, whereas the metric builder
            // reads from ValidatedUnitSettings; each property reads the member of the same name.
            var d = new App.Units.Attributes.UnitValidationRules();
            // Properties of ModelAttributes that are not assigned here keep their default values.
            return new ModelAttributes {
                ColumnXDim = MyConvert( d.ColumnXDim, LengthUnit.Inch ),
                ColumnYDim = MyConvert( d.ColumnYDim, LengthUnit.Inch ),
                GeometryAngle = MyConvert( d.GeometryAngle, AngleUnit.Degree ),
                GeometryDimension = MyConvert( d.GeometryDimension, LengthUnit.Foot ),
                SlabThickness = MyConvert( d.SlabThickness, LengthUnit.Inch ),
                SlabOffset = MyConvert( d.SlabOffset, LengthUnit.Inch ),
                SoilSubgradeModulus = MyConvert( d.SoilSubgradeModulus, ForcePerVolumeUnit.KiloPoundForcePerCubicFoot ),
                SoilAllowablePressure = MyConvert( d.SoilAllowablePressure, ForcePerAreaUnit.KiloPoundForcePerSquareFoot ),
                ConcreteCompressiveStrength = MyConvert( d.ConcreteCompressiveStrength, ForcePerAreaUnit.KiloPoundForcePerSquareInch ),
                ConcreteDensityAndUnitWeight = MyConvert( d.ConcreteDensityAndUnitWeight, DensityAndUnitWeightUnit.PoundForcePerCubicFoot ),
                ConcreteYoungsModulus = MyConvert( d.ConcreteYoungsModulus, ForcePerAreaUnit.KiloPoundForcePerSquareInch ),
                ConcretePoissonRatio = MyConvert( d.ConcretePoissonRatio, DimensionlessUnit.ConstantValue ),
                DesignParametersTopLayerX = MyConvert( d.DesignParametersTopLayerX, LengthUnit.Inch ),
                DesignParametersTopLayerY = MyConvert( d.DesignParametersTopLayerY, LengthUnit.Inch ),
                DesignParametersBottomLayerX = MyConvert( d.DesignParametersBottomLayerX, LengthUnit.Inch ),
                DesignParametersBottomLayerY = MyConvert( d.DesignParametersBottomLayerY, LengthUnit.Inch ),
                DesignParametersReinforcementAngle = MyConvert( d.DesignParametersReinforcementAngle, AngleUnit.Degree ),
                DesignParametersReinforcementRatio = MyConvert( d.DesignParametersReinforcementRatio, DimensionlessUnit.Percent ),
                LoadsSurfaceWz = MyConvert( d.LoadsSurfaceWz, ForcePerAreaUnit.PoundForcePerSquareFoot ),
                LoadsLineWz = MyConvert( d.LoadsLineWz, ForcePerLengthUnit.KiloPoundForcePerFoot ),
                LoadsConcentratedPz = MyConvert( d.LoadsConcentratedPz, ForceUnit.KiloPoundForce ),
                LoadsConcentratedMx = MyConvert( d.LoadsConcentratedMx, MomentUnit.FootKiloPoundForce ),
                LoadsConcentratedMy = MyConvert( d.LoadsConcentratedMy, MomentUnit.FootKiloPoundForce ),
                ReinforcementYieldStrength = MyConvert( d.ReinforcementYieldStrength, ForcePerAreaUnit.KiloPoundForcePerSquareInch ),
                ReinforcementYoungsModulus = MyConvert( d.ReinforcementYoungsModulus, ForcePerAreaUnit.KiloPoundForcePerSquareInch ),
                NodalSpringsSpringConstant = MyConvert( d.NodalSpringsSpringConstant, ForcePerLengthUnit.KiloPoundForcePerFoot ),
                PilesDimensions = MyConvert( d.PilesDimensions, LengthUnit.Inch ),
                PilesEmbedment = MyConvert( d.PilesEmbedment, LengthUnit.Inch ),
                PilesSpringConstant = MyConvert( d.PilesSpringConstant, ForcePerLengthUnit.KiloPoundForcePerFoot ),
                PilesLength = MyConvert( d.PilesLength, LengthUnit.Foot ),
                PilesYoungModulus = MyConvert( d.PilesYoungModulus, ForcePerAreaUnit.KiloPoundForcePerSquareInch ),
                DisplacementTranslation = MyConvert( d.DisplacementTranslation, LengthUnit.Inch ),
                DisplacementRotation = MyConvert( d.DisplacementRotation, AngleUnit.Radian ),
                StrainNormalStrain = MyConvert( d.StrainNormalStrain, DimensionlessUnit.ConstantValue ),
                StrainShearStrain = MyConvert( d.StrainShearStrain, DimensionlessUnit.ConstantValue ),
                ReactionForce = MyConvert( d.ReactionForce, ForceUnit.KiloPoundForce ),
                ReactionMoment = MyConvert( d.ReactionMoment, MomentUnit.FootKiloPoundForce ),
                InternalForceForce = MyConvert( d.InternalForceForce, ForceUnit.KiloPoundForce ),
                InternalForceMoment = MyConvert( d.InternalForceMoment, MomentUnit.FootKiloPoundForce ),
                InternalForceIntensityForcePerLength = MyConvert( d.InternalForceIntensityForcePerLength, ForcePerLengthUnit.KiloPoundForcePerFoot ),
                InternalForceIntensityMomentPerLength = MyConvert( d.InternalForceIntensityMomentPerLength, MomentPerLengthUnit.FootKiloPoundForcePerFoot ),
                StressNormalStress = MyConvert( d.StressNormalStress, ForcePerAreaUnit.PoundForcePerSquareInch ),
                StressShearStrain = MyConvert( d.StressShearStrain, ForcePerAreaUnit.PoundForcePerSquareInch ),
                ReinforcementArea = MyConvert( d.ReinforcementArea, AreaUnit.InchSquared ),
                ReinforcementAreaPerLength = MyConvert( d.ReinforcementAreaPerLength, AreaPerLengthUnit.InchSquaredPerFoot ),
                LoadCaseCoefficient = MyConvert( d.LoadCaseCoefficient ),
            };
        }
        /// <summary>
        /// SI metric choices: most lengths are in millimetres, but GeometryDimension and
        /// PilesLength are in metres, mirroring the feet entries of the US builder; forces and
        /// moments use kilonewton units; surface loads use pascals, soil pressure uses kilonewtons
        /// per square metre, and strengths, Young's moduli and stresses use megapascals. Density is
        /// given as kilograms per cubic metre, a mass density, unlike the force-based unit of the
        /// US builder.
        /// </summary>
        private static ModelAttributes CreateSIMetricAttributes() {
            // A different definition class from the US builder, so the precision read for the same
            // quantity may differ between the two systems even where the unit is equivalent.
            var d = new App.Units.Attributes.ValidatedUnitSettings();
            // Reinforcement areas are in square millimetres and per-length areas in square
            // millimetres per metre, and the ratio uses percent as in the US builder.
            return new ModelAttributes {
                GeometryAngle = MyConvert( d.GeometryAngle, AngleUnit.Degree ),
                GeometryDimension = MyConvert( d.GeometryDimension, LengthUnit.Meter ),
                SlabThickness = MyConvert( d.SlabThickness, LengthUnit.Millimeter ),
                SlabOffset = MyConvert( d.SlabOffset, LengthUnit.Millimeter ),
                SoilSubgradeModulus = MyConvert( d.SoilSubgradeModulus, ForcePerVolumeUnit.KiloNewtonPerCubicMeter ),
                SoilAllowablePressure = MyConvert( d.SoilAllowablePressure, ForcePerAreaUnit.KiloNewtonPerSquareMeter ),
                ConcreteCompressiveStrength = MyConvert( d.ConcreteCompressiveStrength , ForcePerAreaUnit.MegaPascal),
                ConcreteDensityAndUnitWeight = MyConvert( d.ConcreteDensityAndUnitWeight, DensityAndUnitWeightUnit.KilogramPerCubicMeter ),
                ConcreteYoungsModulus = MyConvert( d.ConcreteYoungsModulus , ForcePerAreaUnit.MegaPascal ),
                ConcretePoissonRatio = MyConvert( d.ConcretePoissonRatio, DimensionlessUnit.ConstantValue ),
                DesignParametersTopLayerX = MyConvert( d.DesignParametersTopLayerX , LengthUnit.Millimeter),
                DesignParametersTopLayerY = MyConvert( d.DesignParametersTopLayerY, LengthUnit.Millimeter),
                DesignParametersBottomLayerX = MyConvert( d.DesignParametersBottomLayerX, LengthUnit.Millimeter),
                DesignParametersBottomLayerY = MyConvert( d.DesignParametersBottomLayerY, LengthUnit.Millimeter),
                DesignParametersReinforcementAngle = MyConvert( d.DesignParametersReinforcementAngle, AngleUnit.Degree ),
                DesignParametersReinforcementRatio = MyConvert( d.DesignParametersReinforcementRatio, DimensionlessUnit.Percent ),
                LoadsSurfaceWz = MyConvert( d.LoadsSurfaceWz, ForcePerAreaUnit.Pascal ),
                LoadsLineWz = MyConvert( d.LoadsLineWz, ForcePerLengthUnit.KiloNewtonPerMeter ),
                LoadsConcentratedPz = MyConvert( d.LoadsConcentratedPz, ForceUnit.KiloNewton ),
                LoadsConcentratedMx = MyConvert( d.LoadsConcentratedMx, MomentUnit.KiloNewtonMeter ),
                LoadsConcentratedMy = MyConvert( d.LoadsConcentratedMy, MomentUnit.KiloNewtonMeter ),
                ReinforcementYieldStrength = MyConvert( d.ReinforcementYieldStrength , ForcePerAreaUnit.MegaPascal ),
                ReinforcementYoungsModulus = MyConvert( d.ReinforcementYoungsModulus, ForcePerAreaUnit.MegaPascal ),
                NodalSpringsSpringConstant = MyConvert( d.NodalSpringsSpringConstant, ForcePerLengthUnit.KiloNewtonPerMeter ),
                ColumnXDim = MyConvert( d.ColumnXDim ,LengthUnit.Millimeter ),
                ColumnYDim = MyConvert( d.ColumnYDim ,LengthUnit.Millimeter ),
                PilesDimensions = MyConvert( d.PilesDimensions , LengthUnit.Millimeter ),
                PilesEmbedment = MyConvert( d.PilesEmbedment ,LengthUnit.Millimeter ),
                PilesSpringConstant = MyConvert( d.PilesSpringConstant, ForcePerLengthUnit.KiloNewtonPerMeter ),
                PilesLength = MyConvert( d.PilesLength, LengthUnit.Meter ),
                PilesYoungModulus = MyConvert( d.PilesYoungModulus, ForcePerAreaUnit.MegaPascal ),
                DisplacementTranslation = MyConvert( d.DisplacementTranslation, LengthUnit.Millimeter ),
                DisplacementRotation = MyConvert( d.DisplacementRotation, AngleUnit.Radian ),
                StrainNormalStrain = MyConvert( d.StrainNormalStrain, DimensionlessUnit.ConstantValue ),
                StrainShearStrain = MyConvert( d.StrainShearStrain, DimensionlessUnit.ConstantValue ),
                ReactionForce = MyConvert( d.ReactionForce, ForceUnit.KiloNewton ),
                ReactionMoment = MyConvert( d.ReactionMoment, MomentUnit.KiloNewtonMeter ),
                InternalForceForce = MyConvert( d.InternalForceForce, ForceUnit.KiloNewton ),
                InternalForceMoment = MyConvert( d.InternalForceMoment, MomentUnit.KiloNewtonMeter ),
                InternalForceIntensityForcePerLength = MyConvert( d.InternalForceIntensityForcePerLength, ForcePerLengthUnit.KiloNewtonPerMeter ),
                InternalForceIntensityMomentPerLength = MyConvert( d.InternalForceIntensityMomentPerLength, MomentPerLengthUnit.KiloNewtonMeterPerMeter ),
                StressNormalStress = MyConvert( d.StressNormalStress , ForcePerAreaUnit.MegaPascal ),
                StressShearStrain = MyConvert( d.StressShearStrain, ForcePerAreaUnit.MegaPascal ),
                ReinforcementArea = MyConvert( d.ReinforcementArea ,AreaUnit.MillimeterSquared ),
                ReinforcementAreaPerLength = MyConvert( d.ReinforcementAreaPerLength, AreaPerLengthUnit.MillimeterSquaredPerMeter ),
                LoadCaseCoefficient = MyConvert( d.LoadCaseCoefficient ),
            };
        }
    }
}
