/*
 * Declares three unit contracts for a mat model. The first gives a default unit symbol for each
 * input and result quantity, the second gives a definition attribute for each quantity, and the
 * third lists the unit sets those quantities draw from. The default-value contract splits spring
 * stiffness into compression, tension and rotational constants, while the definition contract has
 * one spring constant for nodal springs and one for piles, plus a load case coefficient. Concrete
 * density and unit weight share one entry, and boolean flags on each contract report which of the
 * two readings is supported.
 */
using MeldaZa.CoreAssets.Units.UnitSets;

namespace App.Units
{
	/// <summary>
	/// Holds one unit symbol for each quantity, used as that quantity's starting unit. It is
	/// internal, so only this assembly supplies or reads these defaults.
	/// </summary>
	internal interface DefaultUnitAttributeValues
	{
		IUnitSymbol GeometryAngle { get; }
		IUnitSymbol GeometryDimension { get; }
		IUnitSymbol SlabThickness { get; }
		IUnitSymbol SlabOffset { get; }
		IUnitSymbol SoilSubgradeModulus { get; }
		IUnitSymbol SoilAllowablePressure { get; }
		IUnitSymbol ConcreteCompressiveStrength { get; }
		IUnitSymbol ConcretePoissonRatio { get; }
		/// <summary>
		/// This flag and IsConcreteDensitySupported below bracket the shared
		/// ConcreteDensityAndUnitWeight symbol: one symbol serves both readings, and each flag says
		/// whether its reading is available.
		/// </summary>
		bool IsConcreteUnitWeightSupported { get; }
		IUnitSymbol ConcreteDensityAndUnitWeight { get; }
		bool IsConcreteDensitySupported { get; }
		IUnitSymbol ConcreteYoungsModulus { get; }
		IUnitSymbol DesignParametersTopLayerX { get; }
		IUnitSymbol DesignParametersTopLayerY { get; }
		IUnitSymbol DesignParametersBottomLayerX { get; }
		IUnitSymbol DesignParametersBottomLayerY { get; }
		IUnitSymbol DesignParametersReinforcementAngle { get; }
		IUnitSymbol DesignParametersReinforcementRatio { get; }
		IUnitSymbol LoadsSurfaceWz { get; }
		IUnitSymbol LoadsLineWz { get; }
		IUnitSymbol LoadsConcentratedPz { get; }
		IUnitSymbol LoadsConcentratedMx { get; }
		IUnitSymbol LoadsConcentratedMy { get; }
		IUnitSymbol ReinforcementYieldStrength { get; }
		IUnitSymbol ReinforcementYoungsModulus { get; }
		/// <summary>
		/// Nodal springs have separate compression, tension and rotational constants here, while
		/// UnitDefinitions exposes a single NodalSpringsSpringConstant.
		/// </summary>
		IUnitSymbol NodalSpringsCompressionConstant { get; }
		IUnitSymbol NodalSpringsTensionConstant { get; }
		IUnitSymbol NodalSpringsRotationalSpringConstant { get; }
		IUnitSymbol ColumnXDim { get; }
		IUnitSymbol ColumnYDim { get; }
		IUnitSymbol PilesDimensions { get; }
		IUnitSymbol PilesEmbedment { get; }
		/// <summary>
		/// Piles likewise have separate tension and compression constants here but a single
		/// PilesSpringConstant in UnitDefinitions.
		/// </summary>
		IUnitSymbol PilesTensionConstant { get; }
		IUnitSymbol PilesCompressionConstant { get; }
		IUnitSymbol PilesLength { get; }
		IUnitSymbol PilesYoungModulus { get; }
		IUnitSymbol DisplacementTranslation { get; }
		IUnitSymbol DisplacementRotation { get; }
		IUnitSymbol StrainNormalStrain { get; }
		IUnitSymbol StrainShearStrain { get; }
		IUnitSymbol ReactionForce { get; }
		IUnitSymbol ReactionMoment { get; }
		IUnitSymbol InternalForceForce { get; }
		IUnitSymbol InternalForceMoment { get; }
		IUnitSymbol InternalForceIntensityForcePerLength { get; }
		IUnitSymbol InternalForceIntensityMomentPerLength { get; }
		IUnitSymbol StressNormalStress { get; }
		IUnitSymbol StressShearStrain { get; }
		IUnitSymbol ReinforcementArea { get; }
		IUnitSymbol ReinforcementAreaPerLength { get; }
	}

	/// <summary>
	/// Public counterpart that gives each quantity a DefinitionAttribute rather than a bare symbol,
	/// so callers outside the assembly read units through these attributes.
	/// </summary>
	public interface UnitDefinitions
	{
		DefinitionAttribute GeometryAngle { get; }
		DefinitionAttribute GeometryDimension { get; }
		DefinitionAttribute SlabThickness { get; }
		DefinitionAttribute SlabOffset { get; }
		DefinitionAttribute SoilSubgradeModulus { get; }
		DefinitionAttribute SoilAllowablePressure { get; }
		DefinitionAttribute ConcreteCompressiveStrength { get; }
		/// <summary>
		/// One attribute covers both density and unit weight, and the two flags that follow tell
		/// which of those readings are supported.
		/// </summary>
		DefinitionAttribute ConcreteDensityAndUnitWeight { get; }
		bool IsConcreteUnitWeightSupported { get; }
		bool IsConcreteDensitySupported { get; }
		DefinitionAttribute ConcreteYoungsModulus { get; }
		DefinitionAttribute ConcretePoissonRatio { get; }
		DefinitionAttribute DesignParametersTopLayerX { get; }
		DefinitionAttribute DesignParametersTopLayerY { get; }
		DefinitionAttribute DesignParametersBottomLayerX { get; }
		DefinitionAttribute DesignParametersBottomLayerY { get; }
		DefinitionAttribute DesignParametersReinforcementAngle { get; }
		DefinitionAttribute DesignParametersReinforcementRatio { get; }
		DefinitionAttribute LoadsSurfaceWz { get; }
		DefinitionAttribute LoadsLineWz { get; }
		DefinitionAttribute LoadsConcentratedPz { get; }
		DefinitionAttribute LoadsConcentratedMx { get; }
		DefinitionAttribute LoadsConcentratedMy { get; }
		DefinitionAttribute ReinforcementYieldStrength { get; }
		DefinitionAttribute ReinforcementYoungsModulus { get; }
		DefinitionAttribute NodalSpringsSpringConstant { get; }
		DefinitionAttribute ColumnXDim { get; }
		DefinitionAttribute ColumnYDim { get; }
		DefinitionAttribute PilesDimensions { get; }
		DefinitionAttribute PilesEmbedment { get; }
		DefinitionAttribute PilesSpringConstant { get; }
		DefinitionAttribute PilesLength { get; }
		DefinitionAttribute PilesYoungModulus { get; }
		DefinitionAttribute DisplacementTranslation { get; }
		DefinitionAttribute DisplacementRotation { get; }
		DefinitionAttribute StrainNormalStrain { get; }
		DefinitionAttribute StrainShearStrain { get; }
		DefinitionAttribute ReactionForce { get; }
		DefinitionAttribute ReactionMoment { get; }
		DefinitionAttribute InternalForceForce { get; }
		DefinitionAttribute InternalForceMoment { get; }
		DefinitionAttribute InternalForceIntensityForcePerLength { get; }
		DefinitionAttribute InternalForceIntensityMomentPerLength { get; }
		DefinitionAttribute StressNormalStress { get; }
		DefinitionAttribute StressShearStrain { get; }
		DefinitionAttribute ReinforcementArea { get; }
		DefinitionAttribute ReinforcementAreaPerLength { get; }
		/// <summary>
		/// Has no entry in DefaultUnitAttributeValues, though UnitSetCatalog offers a
		/// LoadCaseCoefficient unit set.
		/// </summary>
		DefinitionAttribute LoadCaseCoefficient { get; }
	}

	/// <summary>
	/// Lists unit sets by physical kind, such as force, moment, stiffness, material and dimension,
	/// rather than by model field as the two contracts above do.
	/// </summary>
	internal interface UnitSetCatalog
	{
		IUnitSet Direction { get; }
		IUnitSet DisplacementRotation { get; }
		IUnitSet DisplacementTranslation { get; }
		IUnitSet Force { get; }
		IUnitSet ForcePerUnitLength { get; }
		IUnitSet LinearSpringStiffness { get; }
		IUnitSet ForcePerUnitArea { get; }
		IUnitSet SoilModulus { get; }
		IUnitSet SoilStress { get; }
		IUnitSet MaterialDensity { get; }
		IUnitSet MaterialModulus { get; }
		IUnitSet MaterialStrain { get; }
		IUnitSet MaterialStrength { get; }
		IUnitSet MaterialStress { get; }
		IUnitSet MaterialWeight { get; }
		IUnitSet Moment { get; }
		IUnitSet MomentPerUnitLength { get; }
		IUnitSet PoissonRatio { get; }
		IUnitSet ReinforcementArea { get; }
		IUnitSet ReinforcementAreaPerUnitLength { get; }
		IUnitSet ReinforcementRatio { get; }
		IUnitSet RotationalSpringStiffness { get; }
		IUnitSet SectionDimension { get; }
		IUnitSet StructureDimension { get; }
		/// <summary>
		/// Reports density support alongside the separate MaterialDensity and MaterialWeight sets
		/// and the combined DensityAndUnitWeightUnitSet entry.
		/// </summary>
		bool IsMaterialDensitySupported { get; }
		IUnitSet LoadCaseCoefficient { get; }
		IUnitSet DensityAndUnitWeightUnitSet { get; }
	}
}
