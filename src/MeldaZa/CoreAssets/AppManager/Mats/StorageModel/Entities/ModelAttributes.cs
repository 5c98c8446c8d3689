using System;
using System.Linq;
using System.Runtime.Serialization;

using MeldaZa.CoreAssets.Units.UnitSets;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
	/// <summary>
	/// Model Attributes contain the unit symbol and precision used by the model's data
	/// </summary>
	[DataContract]
	public sealed class ModelAttributes
	{
		/// <summary>
		/// Model Attribute constructor.
		/// </summary>
		public ModelAttributes()
		{
		}

		/// <summary>
		/// Model Attribute constructor from a unit set.
		/// </summary>
		/// <param name="units">Units instance</param>
		public ModelAttributes(App.Units.UnitDefinitions units)
		{
			// Each unit stores only the symbol name and precision of its default unit; units must
			// not be null, and neither may any attribute or its default unit.
			GeometryAngle = Convert(units.GeometryAngle);
			GeometryDimension = Convert(units.GeometryDimension);
			SlabThickness = Convert(units.SlabThickness);
			SlabOffset = Convert(units.SlabOffset);
			SoilSubgradeModulus = Convert(units.SoilSubgradeModulus);
			SoilAllowablePressure = Convert(units.SoilAllowablePressure);
			ConcreteCompressiveStrength = Convert(units.ConcreteCompressiveStrength);
			ConcreteDensityAndUnitWeight = Convert(units.ConcreteDensityAndUnitWeight);
			ConcreteYoungsModulus = Convert(units.ConcreteYoungsModulus);
			ConcretePoissonRatio = Convert(units.ConcretePoissonRatio);
			DesignParametersTopLayerX = Convert(units.DesignParametersTopLayerX);
			DesignParametersTopLayerY = Convert(units.DesignParametersTopLayerY);
			DesignParametersBottomLayerX = Convert(units.DesignParametersBottomLayerX);
			DesignParametersBottomLayerY = Convert(units.DesignParametersBottomLayerY);
			DesignParametersReinforcementAngle = Convert(units.DesignParametersReinforcementAngle);
			DesignParametersReinforcementRatio = Convert(units.DesignParametersReinforcementRatio);
			LoadsSurfaceWz = Convert(units.LoadsSurfaceWz);
			LoadsLineWz = Convert(units.LoadsLineWz);
			LoadsConcentratedPz = Convert(units.LoadsConcentratedPz);
			LoadsConcentratedMx = Convert(units.LoadsConcentratedMx);
			LoadsConcentratedMy = Convert(units.LoadsConcentratedMy);
			ReinforcementYieldStrength = Convert(units.ReinforcementYieldStrength);
			ReinforcementYoungsModulus = Convert(units.ReinforcementYoungsModulus);
			NodalSpringsSpringConstant = Convert(units.NodalSpringsSpringConstant);
			ColumnXDim = Convert(units.ColumnXDim);
			ColumnYDim = Convert(units.ColumnYDim);
			PilesDimensions = Convert(units.PilesDimensions);
			PilesEmbedment = Convert(units.PilesEmbedment);
			PilesSpringConstant = Convert(units.PilesSpringConstant);
			PilesLength = Convert(units.PilesLength);
			PilesYoungModulus = Convert(units.PilesYoungModulus);
			DisplacementTranslation = Convert(units.DisplacementTranslation);
			DisplacementRotation = Convert(units.DisplacementRotation);
			StrainNormalStrain = Convert(units.StrainNormalStrain);
			StrainShearStrain = Convert(units.StrainShearStrain);
			ReactionForce = Convert(units.ReactionForce);
			ReactionMoment = Convert(units.ReactionMoment);
			InternalForceForce = Convert(units.InternalForceForce);
			InternalForceMoment = Convert(units.InternalForceMoment);
			InternalForceIntensityForcePerLength = Convert(units.InternalForceIntensityForcePerLength);
			InternalForceIntensityMomentPerLength = Convert(units.InternalForceIntensityMomentPerLength);
			StressNormalStress = Convert(units.StressNormalStress);
			StressShearStrain = Convert(units.StressShearStrain);
			ReinforcementArea = Convert(units.ReinforcementArea);
			ReinforcementAreaPerLength = Convert(units.ReinforcementAreaPerLength);
			LoadCaseCoefficient = Convert(units.LoadCaseCoefficient);
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="other"><see cref="ModelAttributes"/> to copy</param>
		public ModelAttributes(ModelAttributes other)
		{
			// Every attribute is copied into a new instance, so the copy shares no attribute with
			// the source.
			if (other == null)
			{
				throw new ArgumentNullException(nameof(other));
			}

			// Any attribute added to this class must also be added here and in the unit set
			// constructor, or it will be left null.
			GeometryAngle = new AttributeData(other.GeometryAngle);
			GeometryDimension = new AttributeData(other.GeometryDimension);
			SlabThickness = new AttributeData(other.SlabThickness);
			SlabOffset = new AttributeData(other.SlabOffset);
			SoilSubgradeModulus = new AttributeData(other.SoilSubgradeModulus);
			SoilAllowablePressure = new AttributeData(other.SoilAllowablePressure);
			ConcreteCompressiveStrength = new AttributeData(other.ConcreteCompressiveStrength);
			ConcreteDensityAndUnitWeight = new AttributeData(other.ConcreteDensityAndUnitWeight);
			ConcreteYoungsModulus = new AttributeData(other.ConcreteYoungsModulus);
			ConcretePoissonRatio = new AttributeData(other.ConcretePoissonRatio);
			DesignParametersTopLayerX = new AttributeData(other.DesignParametersTopLayerX);
			DesignParametersTopLayerY = new AttributeData(other.DesignParametersTopLayerY);
			DesignParametersBottomLayerX = new AttributeData(other.DesignParametersBottomLayerX);
			DesignParametersBottomLayerY = new AttributeData(other.DesignParametersBottomLayerY);
			DesignParametersReinforcementAngle = new AttributeData(other.DesignParametersReinforcementAngle);
			DesignParametersReinforcementRatio = new AttributeData(other.DesignParametersReinforcementRatio);
			LoadsSurfaceWz = new AttributeData(other.LoadsSurfaceWz);
			LoadsLineWz = new AttributeData(other.LoadsLineWz);
			LoadsConcentratedPz = new AttributeData(other.LoadsConcentratedPz);
			LoadsConcentratedMx = new AttributeData(other.LoadsConcentratedMx);
			LoadsConcentratedMy = new AttributeData(other.LoadsConcentratedMy);
			ReinforcementYieldStrength = new AttributeData(other.ReinforcementYieldStrength);
			ReinforcementYoungsModulus = new AttributeData(other.ReinforcementYoungsModulus);
			NodalSpringsSpringConstant = new AttributeData(other.NodalSpringsSpringConstant);
			ColumnXDim = new AttributeData(other.ColumnXDim);
			ColumnYDim = new AttributeData(other.ColumnYDim);
			PilesDimensions = new AttributeData(other.PilesDimensions);
			PilesEmbedment = new AttributeData(other.PilesEmbedment);
			PilesSpringConstant = new AttributeData(other.PilesSpringConstant);
			PilesLength = new AttributeData(other.PilesLength);
			PilesYoungModulus = new AttributeData(other.PilesYoungModulus);
			DisplacementTranslation = new AttributeData(other.DisplacementTranslation);
			DisplacementRotation = new AttributeData(other.DisplacementRotation);
			StrainNormalStrain = new AttributeData(other.StrainNormalStrain);
			StrainShearStrain = new AttributeData(other.StrainShearStrain);
			ReactionForce = new AttributeData(other.ReactionForce);
			ReactionMoment = new AttributeData(other.ReactionMoment);
			InternalForceForce = new AttributeData(other.InternalForceForce);
			InternalForceMoment = new AttributeData(other.InternalForceMoment);
			InternalForceIntensityForcePerLength = new AttributeData(other.InternalForceIntensityForcePerLength);
			InternalForceIntensityMomentPerLength = new AttributeData(other.InternalForceIntensityMomentPerLength);
			StressNormalStress = new AttributeData(other.StressNormalStress);
			StressShearStrain = new AttributeData(other.StressShearStrain);
			ReinforcementArea = new AttributeData(other.ReinforcementArea);
			ReinforcementAreaPerLength = new AttributeData(other.ReinforcementAreaPerLength);
			LoadCaseCoefficient = new AttributeData(other.LoadCaseCoefficient);
		}

		///<summary>
		/// Geometry angle in degrees
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData GeometryAngle { get; set; }

		///<summary>
		/// Geometry dimensions in feet
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData GeometryDimension { get; set; }

		///<summary>
		/// Slab thickness in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData SlabThickness { get; set; }

		///<summary>
		/// Slab offset in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData SlabOffset { get; set; }

		///<summary>
		/// Soil subgrade modulus in lb/in³
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData SoilSubgradeModulus { get; set; }

		///<summary>
		/// Soil allowable pressures in psf
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData SoilAllowablePressure { get; set; }

		///<summary>
		/// Concrete compressive strength in psi
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ConcreteCompressiveStrength { get; set; }

		///<summary>
		/// Concrete density and unit weight in lb/ft3
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ConcreteDensityAndUnitWeight { get; set; }

		///<summary>
		/// Concrete Young's modulus in psi
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ConcreteYoungsModulus { get; set; }

		///<summary>
		/// Concrete Poisson Ratio
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ConcretePoissonRatio { get; set; }

		///<summary>
		/// Design Parameters' Top Layer in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DesignParametersTopLayerX { get; set; }

		///<summary>
		/// Design Parameters' Top Layer in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DesignParametersTopLayerY { get; set; }

		///<summary>
		/// Design Parameters' Bottom Layer in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DesignParametersBottomLayerX { get; set; }

		///<summary>
		/// Design Parameters' Bottom Layer in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DesignParametersBottomLayerY { get; set; }

		///<summary>
		/// Design Parameters' Reinforcement angle in degrees
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DesignParametersReinforcementAngle { get; set; }

		///<summary>
		/// Design Parameters' Reinforcement ratio
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DesignParametersReinforcementRatio { get; set; }

		///<summary>
		/// Load dead at nodes in kip/ft²
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData LoadsSurfaceWz { get; set; }

		///<summary>
		/// Load dead at lines in kip/ft
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData LoadsLineWz { get; set; }

		///<summary>
		/// Load Concentrated Pz in kip
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData LoadsConcentratedPz { get; set; }

		///<summary>
		/// Load Concentrated Mx in kip⋅ft
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData LoadsConcentratedMx { get; set; }

		///<summary>
		/// Load Concentrated My in kip⋅ft
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData LoadsConcentratedMy { get; set; }

		///<summary>
		/// Reinforcement Yield Strength in psi
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ReinforcementYieldStrength { get; set; }

		///<summary>
		/// Reinforcement Young's Modulus in psi
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ReinforcementYoungsModulus { get; set; }

		///<summary>
		/// Nodal Spring Constant in kip/ft
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData NodalSpringsSpringConstant { get; set; }

		///<summary>
		///Column Length (x) in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ColumnXDim { get; set; }

		///<summary>
		///Column Width (y) in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ColumnYDim { get; set; }

		///<summary>
		/// Piles dimensions in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData PilesDimensions { get; set; }

		///<summary>
		/// Piles embedment
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData PilesEmbedment { get; set; }

		///<summary>
		/// Piles Spring Constant in kips/in
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData PilesSpringConstant { get; set; }

		///<summary>
		/// Piles length in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData PilesLength { get; set; }

		///<summary>
		/// Pile's Young's Modulus in psi
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData PilesYoungModulus { get; set; }

		///<summary>
		/// Nodal Displacements Translation in inches
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DisplacementTranslation { get; set; }

		///<summary>
		/// Nodal Displacements Rotation in radians
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData DisplacementRotation { get; set; }

		///<summary>
		/// Slab Strains Normal Strain
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData StrainNormalStrain { get; set; }

		///<summary>
		/// Slab Strains Shear Strain
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData StrainShearStrain { get; set; }

		///<summary>
		/// Nodal Reactions Force in kips
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ReactionForce { get; set; }

		///<summary>
		/// Nodal Reactions Moment in kip * ft
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ReactionMoment { get; set; }

		///<summary>
		/// Slab Internal Forces Force in lb
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData InternalForceForce { get; set; }

		///<summary>
		/// Slab Internal Forces Moment in inch * lb
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData InternalForceMoment { get; set; }

		///<summary>
		/// Intensity Internal Forces Force in lb/in
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData InternalForceIntensityForcePerLength { get; set; }

		///<summary>
		/// Intensity Internal Forces Moment in lb
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData InternalForceIntensityMomentPerLength { get; set; }

		///<summary>
		/// Stress Normal Stress in psi
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData StressNormalStress { get; set; }

		///<summary>
		/// Stress Shear Stress in psi
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData StressShearStrain { get; set; }

		///<summary>
		/// Reinforcement Area in inches²
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ReinforcementArea { get; set; }

		///<summary>
		/// Reinforcement Area Per Length in inches²/foot
		/// Physical Model Unit Set Definition
		/// </summary>
		[DataMember]
		public AttributeData ReinforcementAreaPerLength { get; set; }

		///<summary>
		/// Coefficient used by the code to compute anything related to a Load Combination in Percentage
		/// Model property is irrelevant for the Viewer and does not need a formatter.
		/// </summary>
		[DataMember]
		public AttributeData LoadCaseCoefficient { get; set; }

		/// <summary>
		/// Return a deep copy of this object
		/// </summary>
		/// <returns>Cloned Model Attributes</returns>
		public ModelAttributes Clone()
		{
			// Only public instance properties of type AttributeData are copied, so new attributes
			// are picked up without editing this method.
			var clone = new ModelAttributes();

			var properties = typeof(ModelAttributes).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Where(item => item.PropertyType == typeof(AttributeData)).ToList();

			foreach (var info in properties)
			{
				// A null attribute is passed on to the copy constructor as it stands; whether that
				// throws depends on that constructor.
				var original = (AttributeData)info.GetValue(this, null);
				info.SetValue(clone, new AttributeData(original), null);
			}

			return clone;
		}

		private AttributeData Convert(DefinitionAttribute attribute)
		{
			// Keeps the unit symbol name and the formatter precision, not the unit object itself.
			return new AttributeData(attribute.DefaultUnit.UnitSymbol.Name, attribute.DefaultUnit.UnitValueFormatter.Precision);
		}
	}
}
