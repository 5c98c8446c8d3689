/*
 * Holds one unit symbol per structural quantity: geometry, slab, soil, concrete, design
 * parameters, loads, reinforcement, springs, columns and piles, then displacement, strain,
 * reaction, internal force and stress. It also holds two bool flags. Every setter is protected and
 * the class assigns none of them, so a derived type fills the set and other code can only read it.
 * Until assigned, each symbol reads as null and each flag as false.
 */
using MeldaZa.CoreAssets.Units.UnitSets;

namespace App.Units.Attributes
{
	/// <summary>
	/// No access modifier makes the class internal, so only this assembly can use it or derive from
	/// it.
	/// </summary>
	class StructuralUnitSet : DefaultUnitAttributeValues
	{
		/// <summary>
		/// Like every symbol below, this is typed as the IUnitSymbol interface, so a derived class
		/// may assign any implementation.
		/// </summary>
		public IUnitSymbol GeometryAngle { get; protected set; }

		public IUnitSymbol GeometryDimension { get; protected set; }

		public IUnitSymbol SlabThickness { get; protected set; }

		public IUnitSymbol SlabOffset { get; protected set; }

		public IUnitSymbol SoilSubgradeModulus { get; protected set; }

		public IUnitSymbol SoilAllowablePressure { get; protected set; }

		public IUnitSymbol ConcreteCompressiveStrength { get; protected set; }

		public IUnitSymbol ConcretePoissonRatio { get; protected set; }

		/// <summary>
		/// Both flags sit next to the single ConcreteDensityAndUnitWeight symbol. The class ties
		/// them neither to that symbol nor to each other, so any mix of true and false is allowed.
		/// </summary>
		public bool IsConcreteUnitWeightSupported { get; protected set; }

		public IUnitSymbol ConcreteDensityAndUnitWeight { get; protected set; }

		public bool IsConcreteDensitySupported { get; protected set; }

		public IUnitSymbol ConcreteYoungsModulus { get; protected set; }

		public IUnitSymbol DesignParametersTopLayerX { get; protected set; }

		public IUnitSymbol DesignParametersTopLayerY { get; protected set; }

		public IUnitSymbol DesignParametersBottomLayerX { get; protected set; }

		public IUnitSymbol DesignParametersBottomLayerY { get; protected set; }

		public IUnitSymbol DesignParametersReinforcementAngle { get; protected set; }

		public IUnitSymbol DesignParametersReinforcementRatio { get; protected set; }

		public IUnitSymbol LoadsSurfaceWz { get; protected set; }

		public IUnitSymbol LoadsLineWz { get; protected set; }

		public IUnitSymbol LoadsConcentratedPz { get; protected set; }

		public IUnitSymbol LoadsConcentratedMx { get; protected set; }

		public IUnitSymbol LoadsConcentratedMy { get; protected set; }

		public IUnitSymbol ReinforcementYieldStrength { get; protected set; }

		public IUnitSymbol ReinforcementYoungsModulus { get; protected set; }

		public IUnitSymbol NodalSpringsCompressionConstant { get; protected set; }

		public IUnitSymbol NodalSpringsTensionConstant { get; protected set; }

		public IUnitSymbol NodalSpringsRotationalSpringConstant { get; protected set; }

		public IUnitSymbol ColumnXDim { get; protected set; }

		public IUnitSymbol ColumnYDim { get; protected set; }

		public IUnitSymbol PilesDimensions { get; protected set; }

		public IUnitSymbol PilesEmbedment { get; protected set; }

		public IUnitSymbol PilesTensionConstant { get; protected set; }

		public IUnitSymbol PilesCompressionConstant { get; protected set; }

		public IUnitSymbol PilesLength { get; protected set; }

		public IUnitSymbol PilesYoungModulus { get; protected set; }

		/// <summary>
		/// Each symbol from here on is an independent property, so setting one leaves all the
		/// others unchanged.
		/// </summary>
		public IUnitSymbol DisplacementTranslation { get; protected set; }

		public IUnitSymbol DisplacementRotation { get; protected set; }

		public IUnitSymbol StrainNormalStrain { get; protected set; }

		public IUnitSymbol StrainShearStrain { get; protected set; }

		public IUnitSymbol ReactionForce { get; protected set; }

		public IUnitSymbol ReactionMoment { get; protected set; }

		public IUnitSymbol InternalForceForce { get; protected set; }

		public IUnitSymbol InternalForceMoment { get; protected set; }

		public IUnitSymbol InternalForceIntensityForcePerLength { get; protected set; }

		public IUnitSymbol InternalForceIntensityMomentPerLength { get; protected set; }

		public IUnitSymbol StressNormalStress { get; protected set; }

		public IUnitSymbol StressShearStrain { get; protected set; }

		public IUnitSymbol ReinforcementArea { get; protected set; }

		public IUnitSymbol ReinforcementAreaPerLength { get; protected set; }
	}
}
