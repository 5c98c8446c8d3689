/*
 * Fills a structural unit set with US customary units. The constructor sets the geometry, soil,
 * reinforcement, nodal spring and column units itself, then calls five private helpers for
 * concrete, design parameters, loads, piles and results. Each assignment picks a symbol from
 * UnitSymbolProvider for an inherited property. No property is set twice in the code shown, so the
 * order of the helpers does not change the result.
 */
using MeldaZa.CoreAssets.Units.UnitSets;

namespace App.Units.Attributes
{
	internal sealed class UsCustomaryDefaultUnitSettings : StructuralUnitSet  
	{
		public UsCustomaryDefaultUnitSettings() // ReSharper disable once UnusedMember.Global
		{
			GeometryAngle            = UnitSymbolProvider.Degree;
			GeometryDimension        = UnitSymbolProvider.Foot;
			SlabThickness            = UnitSymbolProvider.Inch;
			SlabOffset               = UnitSymbolProvider.Inch;
			SoilSubgradeModulus      = UnitSymbolProvider.KilopoundForcePerCubicFoot;
			SoilAllowablePressure    = UnitSymbolProvider.KiloPoundForcePerSquareFoot;
			ReinforcementYieldStrength = UnitSymbolProvider.KiloPoundForcePerSquareInch;
			ReinforcementYoungsModulus = UnitSymbolProvider.KiloPoundForcePerSquareInch;
			NodalSpringsCompressionConstant = UnitSymbolProvider.KilopoundForcePerFoot;
			NodalSpringsTensionConstant = UnitSymbolProvider.KilopoundForcePerFoot;
			// This pairs with the radian rotations in the results, so stiffness times rotation
			// gives foot-kips, which is the reaction moment unit: 500 ft·kip/rad × 0.002 rad = 1
			// ft·kip.
			NodalSpringsRotationalSpringConstant = UnitSymbolProvider.FootKilopoundForcePerRadian;
			ColumnXDim = UnitSymbolProvider.Inch;
			ColumnYDim = UnitSymbolProvider.Inch;
			
			SetConcreteUnits(); 
			SetDesignParameterUnits(); 
			SetLoadUnits(); 
			SetPileUnits(); 
			SetResultUnits(); 
		}
		
		private void SetConcreteUnits()
		{
			ConcreteCompressiveStrength = UnitSymbolProvider.KiloPoundForcePerSquareInch;
			ConcreteDensityAndUnitWeight = UnitSymbolProvider.PoundForcePerCubicFoot;
			// Only unit weight is offered. The shared symbol is pound-force per cubic foot, a
			// weight per volume, so the density flag stays off.
			IsConcreteUnitWeightSupported = true;
			IsConcreteDensitySupported = false;
			ConcreteYoungsModulus = UnitSymbolProvider.KiloPoundForcePerSquareInch;
			ConcretePoissonRatio = UnitSymbolProvider.ConstantValue;
		}
		private void SetDesignParameterUnits()
		{
			DesignParametersTopLayerX        = UnitSymbolProvider.Inch;
			DesignParametersTopLayerY        = UnitSymbolProvider.Inch;
			DesignParametersBottomLayerX     = UnitSymbolProvider.Inch;
			DesignParametersBottomLayerY     = UnitSymbolProvider.Inch;
			DesignParametersReinforcementAngle = UnitSymbolProvider.Degree;
			// The ratio is shown as a percentage, so 0.5 % stands for a fraction of 0.005.
			DesignParametersReinforcementRatio = UnitSymbolProvider.Percent;
		}
		private void SetLoadUnits()
		{
			// Surface loads use pound-force, a thousandth of the kilopound scale used for line and
			// point loads: 100 psf is 0.1 ksf.
			LoadsSurfaceWz               = UnitSymbolProvider.PoundForcePerSquareFoot;
			LoadsLineWz                  = UnitSymbolProvider.KilopoundForcePerFoot;
			LoadsConcentratedPz          = UnitSymbolProvider.KilopoundForce;
			LoadsConcentratedMx          = UnitSymbolProvider.FootKilopoundForce;
			LoadsConcentratedMy          = UnitSymbolProvider.FootKilopoundForce;
		}
		private void SetPileUnits()
		{
			PilesDimensions         = UnitSymbolProvider.Inch;
			PilesEmbedment          = UnitSymbolProvider.Inch;
			PilesTensionConstant    = UnitSymbolProvider.KilopoundForcePerFoot;
			PilesCompressionConstant = UnitSymbolProvider.KilopoundForcePerFoot;
			PilesLength             = UnitSymbolProvider.Foot;
			PilesYoungModulus       = UnitSymbolProvider.KiloPoundForcePerSquareInch;
		}
		private void SetResultUnits()
		{
			DisplacementTranslation = UnitSymbolProvider.Inch;
			DisplacementRotation = UnitSymbolProvider.Radian;
			// Strains have no dimension, so they take the same constant symbol as the Poisson
			// ratio.
			StrainNormalStrain = UnitSymbolProvider.ConstantValue;
			StrainShearStrain = UnitSymbolProvider.ConstantValue;
			ReactionForce = UnitSymbolProvider.KilopoundForce;
			ReactionMoment = UnitSymbolProvider.FootKilopoundForce;
			InternalForceForce = UnitSymbolProvider.KilopoundForce;
			InternalForceMoment = UnitSymbolProvider.FootKilopoundForce;
			InternalForceIntensityForcePerLength = UnitSymbolProvider.KilopoundForcePerFoot;
			InternalForceIntensityMomentPerLength = UnitSymbolProvider.FootKilopoundForcePerFoot;
			// Stresses use psi, a thousand times finer than the ksi used for strengths and moduli:
			// 4 ksi shows as 4000 psi.
			StressNormalStress = UnitSymbolProvider.PoundForcePerSquareInch;
			StressShearStrain = UnitSymbolProvider.PoundForcePerSquareInch;
			ReinforcementArea = UnitSymbolProvider.InchSquared;
			ReinforcementAreaPerLength = UnitSymbolProvider.InchSquaredPerFoot;
		}
	} 
} 
