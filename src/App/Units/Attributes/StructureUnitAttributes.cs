/*
 * Builds, once at construction, a fixed table of unit attributes for a structural model. Each
 * attribute pairs a unit set from the catalog with the default unit symbol that
 * DefaultUnitAttributeValues gives for that quantity. The constructor checks both inputs, assigns
 * the geometry, slab, soil and reinforcement attributes itself, then calls helpers that each fill
 * one family of properties. Every attribute is made by MyCreate, which gives
 * DefinitionAttribute.Empty when no default symbol is set and otherwise picks the matching unit
 * from the set. Setters are protected or private, so outside code can only read the values.
 */
using System.Linq;

using MeldaZa.CoreAssets.Units.UnitSets;

namespace App.Units.Attributes
{
	/// <summary>
	/// Exposes one DefinitionAttribute per quantity, plus two flags copied straight from the
	/// defaults, all fixed by the constructor.
	/// </summary>
	internal class StructureUnitAttributes : UnitDefinitions
	{
		/// <summary>
		/// Both arguments are checked before anything else because every later assignment
		/// dereferences them; a null would otherwise show up as a NullReferenceException inside one
		/// of the helpers.
		/// </summary>
		public StructureUnitAttributes(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			if (unitSets == null)
			{
				throw new System.ArgumentNullException("unitSets");
			}

			if (defaultAttributesUnits == null)
			{
				throw new System.ArgumentNullException("defaultAttributesUnits");
			}

			// Angles use the Direction set, as DesignParametersReinforcementAngle does later, so
			// one default symbol type serves both.
			GeometryAngle = MyCreate(unitSets.Direction, defaultAttributesUnits.GeometryAngle);
			GeometryDimension = MyCreate(unitSets.StructureDimension, defaultAttributesUnits.GeometryDimension);
			// Slab thickness and offset use SectionDimension, the same set as column and pile
			// dimensions, while GeometryDimension and PilesLength use StructureDimension.
			SlabThickness = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.SlabThickness);
			SlabOffset = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.SlabOffset);
			SoilSubgradeModulus = MyCreate(unitSets.SoilModulus, defaultAttributesUnits.SoilSubgradeModulus);
			SoilAllowablePressure = MyCreate(unitSets.SoilStress, defaultAttributesUnits.SoilAllowablePressure);
			ReinforcementYieldStrength = MyCreate(unitSets.MaterialStrength, defaultAttributesUnits.ReinforcementYieldStrength);
			ReinforcementYoungsModulus = MyCreate(unitSets.MaterialModulus, defaultAttributesUnits.ReinforcementYoungsModulus);

			// Each helper writes its own separate group of properties and reads only the two
			// arguments, so no helper depends on a value set by another.
			MyCreateConcreteAttributes(unitSets, defaultAttributesUnits);
			MyCreateDesignParametersAttributes(unitSets, defaultAttributesUnits);
			MyCreateEulers(unitSets, defaultAttributesUnits);
			MyCreateSprings(unitSets, defaultAttributesUnits);
			MyCreatePilesAttributes(unitSets, defaultAttributesUnits);
			MyCreateLoadsAttributes(unitSets, defaultAttributesUnits);
			MyCreateOtherAttributes(unitSets, defaultAttributesUnits);
		}

		public DefinitionAttribute GeometryAngle { get; protected set; }
		public DefinitionAttribute GeometryDimension { get; protected set; }

		public DefinitionAttribute SlabThickness { get; protected set; }
		public DefinitionAttribute SlabOffset { get; protected set; }

		public DefinitionAttribute SoilSubgradeModulus { get; protected set; }
		public DefinitionAttribute SoilAllowablePressure { get; protected set; }

		public DefinitionAttribute ConcreteCompressiveStrength { get; protected set; }

		public DefinitionAttribute ConcreteDensityAndUnitWeight { get; protected set; }

		/// <summary>
		/// Set from the defaults in MyCreateConcreteAttributes without being checked against
		/// ConcreteDensityAndUnitWeight.
		/// </summary>
		public bool IsConcreteUnitWeightSupported { get; protected set; }

		public bool IsConcreteDensitySupported { get; protected set; }

		public DefinitionAttribute ConcreteYoungsModulus { get; protected set; }
		public DefinitionAttribute ConcretePoissonRatio { get; protected set; }

		public DefinitionAttribute DesignParametersTopLayerX { get; protected set; }
		public DefinitionAttribute DesignParametersTopLayerY { get; protected set; }
		public DefinitionAttribute DesignParametersBottomLayerX { get; protected set; }
		public DefinitionAttribute DesignParametersBottomLayerY { get; protected set; }
		public DefinitionAttribute DesignParametersReinforcementAngle { get; protected set; }
		public DefinitionAttribute DesignParametersReinforcementRatio { get; protected set; }

		public DefinitionAttribute LoadsSurfaceWz { get; protected set; }
		public DefinitionAttribute LoadsLineWz { get; protected set; }
		public DefinitionAttribute LoadsConcentratedPz { get; protected set; }
		public DefinitionAttribute LoadsConcentratedMx { get; protected set; }
		public DefinitionAttribute LoadsConcentratedMy { get; protected set; }

		public DefinitionAttribute ReinforcementYieldStrength { get; protected set; }
		public DefinitionAttribute ReinforcementYoungsModulus { get; protected set; }

		public DefinitionAttribute NodalSpringsSpringConstant { get; protected set; }
		public DefinitionAttribute NodalSpringsTensionConstant { get; protected set; }
		public DefinitionAttribute NodalSpringsRotationalSpringConstant { get; protected set; }

		public DefinitionAttribute ColumnXDim { get; protected set; }
		public DefinitionAttribute ColumnYDim { get; protected set; }

		public DefinitionAttribute PilesDimensions { get; protected set; }
		public DefinitionAttribute PilesEmbedment { get; protected set; }
		public DefinitionAttribute PilesTensionConstant { get; protected set; }
		public DefinitionAttribute PilesSpringConstant { get; protected set; }
		public DefinitionAttribute PilesLength { get; protected set; }
		/// <summary>
		/// Unlike the other attributes this setter is private, so a derived class cannot reassign
		/// it after MyCreatePilesAttributes runs.
		/// </summary>
		public DefinitionAttribute PilesYoungModulus { get; private set; }

		public DefinitionAttribute DisplacementTranslation { get; protected set; }
		public DefinitionAttribute DisplacementRotation { get; protected set; }

		public DefinitionAttribute StrainNormalStrain { get; protected set; }
		public DefinitionAttribute StrainShearStrain { get; protected set; }

		public DefinitionAttribute ReactionForce { get; protected set; }
		public DefinitionAttribute ReactionMoment { get; protected set; }

		public DefinitionAttribute InternalForceForce { get; protected set; }
		public DefinitionAttribute InternalForceMoment { get; protected set; }
		public DefinitionAttribute InternalForceIntensityForcePerLength { get; protected set; }
		public DefinitionAttribute InternalForceIntensityMomentPerLength { get; protected set; }

		public DefinitionAttribute StressNormalStress { get; protected set; }
		public DefinitionAttribute StressShearStrain { get; protected set; }

		public DefinitionAttribute ReinforcementArea { get; protected set; }
		public DefinitionAttribute ReinforcementAreaPerLength { get; protected set; }
		public DefinitionAttribute LoadCaseCoefficient { get; protected set; }

		/// <summary>
		/// A null default symbol yields DefinitionAttribute.Empty rather than null, so callers get
		/// an object for every property; unitSet is only touched when a symbol is present.
		/// </summary>
		private static DefinitionAttribute MyCreate(IUnitSet unitSet, IUnitSymbol unitSymbol)
		{
			if (unitSymbol == null)
			{
				return DefinitionAttribute.Empty;
			}

			// The symbols are compared with == on interface-typed values, which is reference
			// equality, so the default must be the very symbol instance held by the set. If the
			// set holds units with symbols A, B, C and the default is B, the second unit is used;
			// if several units share B, the first wins; if none match, First throws
			// InvalidOperationException and construction fails.
			var unit = unitSet.Units.First(u => u.UnitSymbol == unitSymbol);
			return new DefinitionAttribute(unitSet, unit);
		}

		private void MyCreateEulers(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			// Both column dimensions use SectionDimension with their own defaults, so X and Y may
			// end up in different units of that set.
			ColumnXDim = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.ColumnXDim);
			ColumnYDim = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.ColumnYDim);
		}

		private void MyCreateSprings(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			// The general spring constant takes its default from NodalSpringsCompressionConstant,
			// and tension shares the LinearSpringStiffness set with it; the rotational constant
			// needs the separate RotationalSpringStiffness set.
			NodalSpringsSpringConstant = MyCreate(unitSets.LinearSpringStiffness, defaultAttributesUnits.NodalSpringsCompressionConstant);
			NodalSpringsTensionConstant = MyCreate(unitSets.LinearSpringStiffness, defaultAttributesUnits.NodalSpringsTensionConstant);
			NodalSpringsRotationalSpringConstant = MyCreate(unitSets.RotationalSpringStiffness, defaultAttributesUnits.NodalSpringsRotationalSpringConstant);
		}

		private void MyCreatePilesAttributes(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			PilesDimensions = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.PilesDimensions);
			PilesEmbedment = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.PilesEmbedment);
			// Pile tension and compression constants share the LinearSpringStiffness set used for
			// nodal springs; PilesSpringConstant is fed by PilesCompressionConstant.
			PilesTensionConstant = MyCreate(unitSets.LinearSpringStiffness, defaultAttributesUnits.PilesTensionConstant);
			PilesSpringConstant = MyCreate(unitSets.LinearSpringStiffness, defaultAttributesUnits.PilesCompressionConstant);
			// Pile length uses StructureDimension, while pile dimensions and embedment above use
			// SectionDimension.
			PilesLength = MyCreate(unitSets.StructureDimension, defaultAttributesUnits.PilesLength);
			PilesYoungModulus = MyCreate(unitSets.MaterialModulus, defaultAttributesUnits.PilesYoungModulus);
		}

		private void MyCreateDesignParametersAttributes(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			// All four layer values use SectionDimension; each reads its own default, so top and
			// bottom layers may differ in unit.
			DesignParametersTopLayerX = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.DesignParametersTopLayerX);
			DesignParametersTopLayerY = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.DesignParametersTopLayerY);
			DesignParametersBottomLayerX = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.DesignParametersBottomLayerX);
			DesignParametersBottomLayerY = MyCreate(unitSets.SectionDimension, defaultAttributesUnits.DesignParametersBottomLayerY);
			DesignParametersReinforcementAngle = MyCreate(unitSets.Direction, defaultAttributesUnits.DesignParametersReinforcementAngle);
			// The ratio has its own ReinforcementRatio set, so its default must be a symbol from
			// that set, not from a dimension set.
			DesignParametersReinforcementRatio = MyCreate(unitSets.ReinforcementRatio, defaultAttributesUnits.DesignParametersReinforcementRatio);
		}

		private void MyCreateConcreteAttributes(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			ConcreteCompressiveStrength = MyCreate(unitSets.MaterialStrength, defaultAttributesUnits.ConcreteCompressiveStrength);
			// Density and unit weight share one attribute built from DensityAndUnitWeightUnitSet;
			// the two flags below are kept next to it as plain booleans.
			ConcreteDensityAndUnitWeight = MyCreate(unitSets.DensityAndUnitWeightUnitSet, defaultAttributesUnits.ConcreteDensityAndUnitWeight);
			IsConcreteUnitWeightSupported = defaultAttributesUnits.IsConcreteUnitWeightSupported;
			IsConcreteDensitySupported = defaultAttributesUnits.IsConcreteDensitySupported;
			ConcreteYoungsModulus = MyCreate(unitSets.MaterialModulus, defaultAttributesUnits.ConcreteYoungsModulus);
			ConcretePoissonRatio = MyCreate(unitSets.PoissonRatio, defaultAttributesUnits.ConcretePoissonRatio);
		}

		private void MyCreateLoadsAttributes(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			// Surface, line and concentrated loads each use a different set (per area, per length,
			// force), so a default symbol from the wrong set would not be found and First would
			// throw.
			LoadsSurfaceWz = MyCreate(unitSets.ForcePerUnitArea, defaultAttributesUnits.LoadsSurfaceWz);
			LoadsLineWz = MyCreate(unitSets.ForcePerUnitLength, defaultAttributesUnits.LoadsLineWz);
			LoadsConcentratedPz = MyCreate(unitSets.Force, defaultAttributesUnits.LoadsConcentratedPz);
			LoadsConcentratedMx = MyCreate(unitSets.Moment, defaultAttributesUnits.LoadsConcentratedMx);
			LoadsConcentratedMy = MyCreate(unitSets.Moment, defaultAttributesUnits.LoadsConcentratedMy);
			// The load case coefficient is the only attribute not taken from the defaults object;
			// its symbol comes from UnitSymbolProvider.ConstantValue, so the LoadCaseCoefficient
			// set must hold a unit with that exact symbol instance or construction fails.
			LoadCaseCoefficient = MyCreate(unitSets.LoadCaseCoefficient, UnitSymbolProvider.ConstantValue);
		}

		private void MyCreateOtherAttributes(UnitSetCatalog unitSets, DefaultUnitAttributeValues defaultAttributesUnits)
		{
			// Result quantities start here; translation and rotation have separate sets and
			// separate defaults.
			DisplacementTranslation = MyCreate(unitSets.DisplacementTranslation, defaultAttributesUnits.DisplacementTranslation);
			DisplacementRotation = MyCreate(unitSets.DisplacementRotation, defaultAttributesUnits.DisplacementRotation);
			// Normal and shear strain share the MaterialStrain set but read separate defaults.
			StrainNormalStrain = MyCreate(unitSets.MaterialStrain, defaultAttributesUnits.StrainNormalStrain);
			StrainShearStrain = MyCreate(unitSets.MaterialStrain, defaultAttributesUnits.StrainShearStrain);
			// Reactions and internal forces use the same Force and Moment sets as the concentrated
			// loads, each with its own default symbol.
			ReactionForce = MyCreate(unitSets.Force, defaultAttributesUnits.ReactionForce);
			ReactionMoment = MyCreate(unitSets.Moment, defaultAttributesUnits.ReactionMoment);
			InternalForceForce = MyCreate(unitSets.Force, defaultAttributesUnits.InternalForceForce);
			InternalForceMoment = MyCreate(unitSets.Moment, defaultAttributesUnits.InternalForceMoment);
			InternalForceIntensityForcePerLength = MyCreate(unitSets.ForcePerUnitLength, defaultAttributesUnits.InternalForceIntensityForcePerLength);
			InternalForceIntensityMomentPerLength = MyCreate(unitSets.MomentPerUnitLength, defaultAttributesUnits.InternalForceIntensityMomentPerLength);
			// Both stress attributes are built from the MaterialStress set, each with its own
			// default symbol.
			StressNormalStress = MyCreate(unitSets.MaterialStress, defaultAttributesUnits.StressNormalStress);
			StressShearStrain = MyCreate(unitSets.MaterialStress, defaultAttributesUnits.StressShearStrain);
			// Area and area per length use separate sets, ReinforcementArea and
			// ReinforcementAreaPerUnitLength.
			ReinforcementArea = MyCreate(unitSets.ReinforcementArea, defaultAttributesUnits.ReinforcementArea);
			ReinforcementAreaPerLength = MyCreate(unitSets.ReinforcementAreaPerUnitLength, defaultAttributesUnits.ReinforcementAreaPerLength);
		}
	}
}
