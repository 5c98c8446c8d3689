using App.Units;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace App.ModelMapping
{
    /// <summary>
    /// Copies the stored unit name and precision of every model attribute onto the matching unit
    /// definition, one property at a time; a property added to both types needs its own line here
    /// or in one of the grouped helpers.
    /// </summary>
    internal static class ModelAttributeLoader
    {
        // ----- Public methods

        public static void Load(UnitDefinitions a, ModelAttributes b)
        {
            // Only the parameter types tell the two sides apart: a is the target that gets
            // changed, b is the stored source that is read.
            a.GeometryAngle.LoadFrom(b.GeometryAngle);
            a.GeometryDimension.LoadFrom(b.GeometryDimension);
            a.SlabThickness.LoadFrom(b.SlabThickness);
            a.SlabOffset.LoadFrom(b.SlabOffset);
            a.SoilSubgradeModulus.LoadFrom(b.SoilSubgradeModulus);
            a.SoilAllowablePressure.LoadFrom(b.SoilAllowablePressure);
            a.ReinforcementYieldStrength.LoadFrom(b.ReinforcementYieldStrength);
            a.ReinforcementYoungsModulus.LoadFrom(b.ReinforcementYoungsModulus);
            a.NodalSpringsSpringConstant.LoadFrom(b.NodalSpringsSpringConstant);
            a.ColumnXDim.LoadFrom(b.ColumnXDim);
            a.ColumnYDim.LoadFrom(b.ColumnYDim);

            // Each grouped helper covers one area of the attributes and touches a disjoint set of
            // properties, so the call order does not change the result.
            LoadConcreteAttributes(a, b);
            LoadDesignParametersAttributes(a, b);
            LoadPilesModelAttributes(a, b);
            LoadMatrixDisplayAttributes(a, b);
            LoadLoadAttributes(a, b);
        }

        // ----- Private methods

        private static void LoadFrom(this MeldaZa.CoreAssets.Units.UnitSets.DefinitionAttribute a, AttributeData b)
        {
            // The unit is chosen by name together with its display precision, so both values come
            // from the same stored entry.
            a.SelectUnit(b.UnitName, b.Precision);
        }

        private static void LoadConcreteAttributes(UnitDefinitions a, ModelAttributes b)
        {
            a.ConcreteCompressiveStrength.LoadFrom(b.ConcreteCompressiveStrength);
            a.ConcreteDensityAndUnitWeight.LoadFrom(b.ConcreteDensityAndUnitWeight);
            a.ConcreteYoungsModulus.LoadFrom(b.ConcreteYoungsModulus);
            a.ConcretePoissonRatio.LoadFrom(b.ConcretePoissonRatio);
        }

        private static void LoadDesignParametersAttributes(UnitDefinitions a, ModelAttributes b)
        {
            a.DesignParametersTopLayerX.LoadFrom(b.DesignParametersTopLayerX);
            a.DesignParametersTopLayerY.LoadFrom(b.DesignParametersTopLayerY);
            a.DesignParametersBottomLayerX.LoadFrom(b.DesignParametersBottomLayerX);
            a.DesignParametersBottomLayerY.LoadFrom(b.DesignParametersBottomLayerY);
            a.DesignParametersReinforcementAngle.LoadFrom(b.DesignParametersReinforcementAngle);
            a.DesignParametersReinforcementRatio.LoadFrom(b.DesignParametersReinforcementRatio);
        }

        private static void LoadPilesModelAttributes(UnitDefinitions a, ModelAttributes b)
        {
            a.PilesDimensions.LoadFrom(b.PilesDimensions);
            a.PilesEmbedment.LoadFrom(b.PilesEmbedment);
            a.PilesSpringConstant.LoadFrom(b.PilesSpringConstant);
            a.PilesLength.LoadFrom(b.PilesLength);
            a.PilesYoungModulus.LoadFrom(b.PilesYoungModulus);
        }

        private static void LoadMatrixDisplayAttributes(UnitDefinitions a, ModelAttributes b)
        {
            a.DisplacementTranslation.LoadFrom(b.DisplacementTranslation);
            a.DisplacementRotation.LoadFrom(b.DisplacementRotation);
            a.StrainNormalStrain.LoadFrom(b.StrainNormalStrain);
            a.StrainShearStrain.LoadFrom(b.StrainShearStrain);
            a.ReactionForce.LoadFrom(b.ReactionForce);
            a.ReactionMoment.LoadFrom(b.ReactionMoment);
            a.InternalForceForce.LoadFrom(b.InternalForceForce);
            a.InternalForceMoment.LoadFrom(b.InternalForceMoment);
            a.InternalForceIntensityForcePerLength.LoadFrom(b.InternalForceIntensityForcePerLength);
            a.InternalForceIntensityMomentPerLength.LoadFrom(b.InternalForceIntensityMomentPerLength);
            a.StressNormalStress.LoadFrom(b.StressNormalStress);
            a.StressShearStrain.LoadFrom(b.StressShearStrain);
            a.ReinforcementArea.LoadFrom(b.ReinforcementArea);
            a.ReinforcementAreaPerLength.LoadFrom(b.ReinforcementAreaPerLength);
        }

        /// <summary>
        /// Covers load magnitudes and the load case coefficient.
        /// </summary>
        private static void LoadLoadAttributes(UnitDefinitions a, ModelAttributes b)
        {
            a.LoadsSurfaceWz.LoadFrom(b.LoadsSurfaceWz);
            a.LoadsLineWz.LoadFrom(b.LoadsLineWz);
            a.LoadsConcentratedPz.LoadFrom(b.LoadsConcentratedPz);
            a.LoadsConcentratedMx.LoadFrom(b.LoadsConcentratedMx);
            a.LoadsConcentratedMy.LoadFrom(b.LoadsConcentratedMy);
            a.LoadCaseCoefficient.LoadFrom(b.LoadCaseCoefficient);
        }
    }
}
