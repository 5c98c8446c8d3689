/*
 * Applies the unit choices stored in a model's attributes to the unit definitions in use: for each
 * quantity, the stored unit name and precision are passed to SelectUnit on the definition with the
 * same name. Load handles the geometry, slab, soil, reinforcement, spring and column entries
 * itself and hands the rest to five grouped helpers for concrete, design parameters, piles,
 * displayed results and loads. Definitions not named here keep whatever selection they had before
 * the call.
 */
using App.Units;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace App.ModelMapping
{
    internal static class ModelAttributeLoader
    {
        // ----- Public methods

        public static void Load(UnitDefinitions units, ModelAttributes attributes)
        {
            // Neither argument may be null, nor any stored entry read, because each call
            // dereferences both sides.
            units.GeometryAngle.LoadFrom(attributes.GeometryAngle);
            units.GeometryDimension.LoadFrom(attributes.GeometryDimension);
            units.SlabThickness.LoadFrom(attributes.SlabThickness);
            units.SlabOffset.LoadFrom(attributes.SlabOffset);
            units.SoilSubgradeModulus.LoadFrom(attributes.SoilSubgradeModulus);
            units.SoilAllowablePressure.LoadFrom(attributes.SoilAllowablePressure);
            units.ReinforcementYieldStrength.LoadFrom(attributes.ReinforcementYieldStrength);
            units.ReinforcementYoungsModulus.LoadFrom(attributes.ReinforcementYoungsModulus);
            units.NodalSpringsSpringConstant.LoadFrom(attributes.NodalSpringsSpringConstant);
            units.ColumnXDim.LoadFrom(attributes.ColumnXDim);
            units.ColumnYDim.LoadFrom(attributes.ColumnYDim);

            // The grouped helpers run after the direct entries and follow the same name-for-name
            // pairing.
            LoadConcreteAttributes(units, attributes);
            LoadDesignParametersAttributes(units, attributes);
            LoadPilesModelAttributes(units, attributes);
            LoadMatrixDisplayAttributes(units, attributes);
            LoadLoadAttributes(units, attributes);
        }

        // ----- Private methods

        private static void LoadFrom(this MeldaZa.CoreAssets.Units.UnitSets.DefinitionAttribute definition, AttributeData stored)
        {
            // Private extension, usable only in this class, so each mapping reads as one call;
            // unit name and precision go to SelectUnit as stored.
            definition.SelectUnit(stored.UnitName, stored.Precision);
        }

        private static void LoadConcreteAttributes(UnitDefinitions units, ModelAttributes attributes)
        {
            units.ConcreteCompressiveStrength.LoadFrom(attributes.ConcreteCompressiveStrength);
            units.ConcreteDensityAndUnitWeight.LoadFrom(attributes.ConcreteDensityAndUnitWeight);
            units.ConcreteYoungsModulus.LoadFrom(attributes.ConcreteYoungsModulus);
            units.ConcretePoissonRatio.LoadFrom(attributes.ConcretePoissonRatio);
        }

        private static void LoadDesignParametersAttributes(UnitDefinitions units, ModelAttributes attributes)
        {
            units.DesignParametersTopLayerX.LoadFrom(attributes.DesignParametersTopLayerX);
            units.DesignParametersTopLayerY.LoadFrom(attributes.DesignParametersTopLayerY);
            units.DesignParametersBottomLayerX.LoadFrom(attributes.DesignParametersBottomLayerX);
            units.DesignParametersBottomLayerY.LoadFrom(attributes.DesignParametersBottomLayerY);
            units.DesignParametersReinforcementAngle.LoadFrom(attributes.DesignParametersReinforcementAngle);
            units.DesignParametersReinforcementRatio.LoadFrom(attributes.DesignParametersReinforcementRatio);
        }

        private static void LoadPilesModelAttributes(UnitDefinitions units, ModelAttributes attributes)
        {
            units.PilesDimensions.LoadFrom(attributes.PilesDimensions);
            units.PilesEmbedment.LoadFrom(attributes.PilesEmbedment);
            units.PilesSpringConstant.LoadFrom(attributes.PilesSpringConstant);
            units.PilesLength.LoadFrom(attributes.PilesLength);
            units.PilesYoungModulus.LoadFrom(attributes.PilesYoungModulus);
        }

        private static void LoadMatrixDisplayAttributes(UnitDefinitions units, ModelAttributes attributes)
        {
            // Result display units, including reinforcement area and area per length, are restored
            // in this group.
            units.DisplacementTranslation.LoadFrom(attributes.DisplacementTranslation);
            units.DisplacementRotation.LoadFrom(attributes.DisplacementRotation);
            units.StrainNormalStrain.LoadFrom(attributes.StrainNormalStrain);
            units.StrainShearStrain.LoadFrom(attributes.StrainShearStrain);
            units.ReactionForce.LoadFrom(attributes.ReactionForce);
            units.ReactionMoment.LoadFrom(attributes.ReactionMoment);
            units.InternalForceForce.LoadFrom(attributes.InternalForceForce);
            units.InternalForceMoment.LoadFrom(attributes.InternalForceMoment);
            units.InternalForceIntensityForcePerLength.LoadFrom(attributes.InternalForceIntensityForcePerLength);
            units.InternalForceIntensityMomentPerLength.LoadFrom(attributes.InternalForceIntensityMomentPerLength);
            units.StressNormalStress.LoadFrom(attributes.StressNormalStress);
            units.StressShearStrain.LoadFrom(attributes.StressShearStrain);
            units.ReinforcementArea.LoadFrom(attributes.ReinforcementArea);
            units.ReinforcementAreaPerLength.LoadFrom(attributes.ReinforcementAreaPerLength);
        }

        private static void LoadLoadAttributes(UnitDefinitions units, ModelAttributes attributes)
        {
            units.LoadsSurfaceWz.LoadFrom(attributes.LoadsSurfaceWz);
            units.LoadsLineWz.LoadFrom(attributes.LoadsLineWz);
            units.LoadsConcentratedPz.LoadFrom(attributes.LoadsConcentratedPz);
            units.LoadsConcentratedMx.LoadFrom(attributes.LoadsConcentratedMx);
            units.LoadsConcentratedMy.LoadFrom(attributes.LoadsConcentratedMy);
            // The load case coefficient unit is restored along with the load units.
            units.LoadCaseCoefficient.LoadFrom(attributes.LoadCaseCoefficient);
        }
    }
}
