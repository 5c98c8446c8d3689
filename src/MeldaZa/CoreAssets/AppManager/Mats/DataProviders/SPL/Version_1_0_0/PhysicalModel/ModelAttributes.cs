using System.Linq;
using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
    /// <summary>
    /// Model attributes.
    /// </summary>
    [DataContract(Name = "Attributes", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
    internal sealed class ModelAttributes
    {
        /// <summary>
        /// Gets or sets the angle of rotation of the model geometry along the "Z" axis, in <b>degrees</b>.
        /// </summary>
        [DataMember(Name = "GeometryAngle", IsRequired = true)]
        public AttributeData GeometryAngle { get; set; }

        /// <summary>
        /// Gets or sets the model geometry dimension unit.
        /// </summary>
        [DataMember(Name = "GeometryDimension", IsRequired = true)]
        public AttributeData GeometryDimension { get; set; }

        /// <summary>
        /// Gets or sets the slab(s) thickness, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "SlabThickness", IsRequired = true)]
        public AttributeData SlabThickness { get; set; }

        /// <summary>
        /// Gets or sets the top surface of the slab(s) offset relative to selected datum, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "SlabOffset", IsRequired = true)]
        public AttributeData SlabOffset { get; set; }

        /// <summary>
        /// Gets or sets the soil(s) subgrade modulus, in <b>lb/in<sup>3</sup></b>.
        /// </summary>
        [DataMember(Name = "SoilSubgradeModulus", IsRequired = true)]
        public AttributeData SoilSubgradeModulus { get; set; }

        /// <summary>
        /// Gets or sets the soil(s) allowable pressure, in <b>lb/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "SoilAllowablePressure", IsRequired = true)]
        public AttributeData SoilAllowablePressure { get; set; }

        /// <summary>
        /// Gets or sets the concrete(s) compressive stregth, in <b>lb/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "ConcreteCompressiveStrength", IsRequired = true)]
        public AttributeData ConcreteCompressiveStrength { get; set; }

        /// <summary>
        /// Gets or sets the concrete(s) density and unit weight, in <b>lb/in<sup>3</sup></b>.
        /// </summary>
        [DataMember(Name = "ConcreteDensityAndUnitWeight", IsRequired = true)]
        public AttributeData ConcreteDensityAndUnitWeight { get; set; }

        /// <summary>
        /// Gets or sets the Poisson's ratio of the concrete(s).
        /// </summary>
        [DataMember(Name = "PoissonRatio", IsRequired = true)]
        public AttributeData ConcretePoissonRatio { get; set; }

        /// <summary>
        /// Gets or sets the concrete(s) Young's modulus, in <b>lb/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "ConcreteYoungsModulus", IsRequired = true)]
        public AttributeData ConcreteYoungsModulus { get; set; }

        /// <summary>
        /// Gets or sets the design parameters in the top layer parallel to X-axis.
        /// </summary>
        [DataMember(Name = "DesignParametersTopLayerX", IsRequired = true)]
        public AttributeData DesignParametersTopLayerX { get; set; }

        /// <summary>
        /// Gets or sets the design parameters in the top layer parallel to Y-axis.
        /// </summary>
        [DataMember(Name = "DesignParametersTopLayerY", IsRequired = true)]
        public AttributeData DesignParametersTopLayerY { get; set; }

        /// <summary>
        /// Gets or sets the design parameters in the bottom layer parallel to X-axis.
        /// </summary>
        [DataMember(Name = "DesignParametersBottomLayerX", IsRequired = true)]
        public AttributeData DesignParametersBottomLayerX { get; set; }

        /// <summary>
        /// Gets or sets the design parameters in the bottom layer parallel to Y-axis.
        /// </summary>
        [DataMember(Name = "DesignParametersBottomLayerY", IsRequired = true)]
        public AttributeData DesignParametersBottomLayerY { get; set; }

        /// <summary>
        /// Gets or sets the angle between X-axis and one of the axes of the mesh of the reinforcement bars, in <b>degrees</b>.
        /// </summary>
        [DataMember(Name = "DesignParametersReinforcementAngle", IsRequired = true)]
        public AttributeData DesignParametersReinforcementAngle { get; set; }

        /// <summary>
        /// Gets or sets the ratio of the depth from the bottom of the slab to the neutral axis to the depth from the bottom of the slab to the centroid of the reinforcement.
        /// </summary>
        [DataMember(Name = "DesignParametersReinforcementRatio", IsRequired = true)]
        public AttributeData DesignParametersReinforcementRatio { get; set; }

        /// <summary>
        /// Gets or sets the load case where "Gravity" means downwards, and "Pressure" means upwards.
        /// </summary>
        [DataMember(Name = "LoadsSurfaceWz", IsRequired = true)]
        public AttributeData LoadsSurfaceWz { get; set; }

        /// <summary>
        /// Gets or sets the load case where "Gravity" means downwards, and "Pressure" means upwards.
        /// </summary>
        [DataMember(Name = "LoadsLineWz", IsRequired = true)]
        public AttributeData LoadsLineWz { get; set; }

        /// <summary>
        /// Gets or sets the load case where "Gravity" means downwards, and "Pressure" means upwards.
        /// </summary>
        [DataMember(Name = "LoadsConcentratedPz", IsRequired = true)]
        public AttributeData LoadsConcentratedPz { get; set; }

        /// <summary>
        /// Gets or sets the load case where "Gravity" means downwards, and "Pressure" means upwards.
        /// </summary>
        [DataMember(Name = "LoadsConcentratedMx", IsRequired = true)]
        public AttributeData LoadsConcentratedMx { get; set; }

        /// <summary>
        /// Gets or sets the load case where "Gravity" means downwards, and "Pressure" means upwards.
        /// </summary>
        [DataMember(Name = "LoadsConcentratedMy", IsRequired = true)]
        public AttributeData LoadsConcentratedMy { get; set; }

        /// <summary>
        /// Gets or sets the yield strength of the reinforcement bars, in <b>lb/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "ReinforcementYieldStrength", IsRequired = true)]
        public AttributeData ReinforcementYieldStrength { get; set; }

        /// <summary>
        /// Gets or sets the Young's modulus of the reinforcement bars, in <b>lb/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "ReinforcementYoungsModulus", IsRequired = true)]
        public AttributeData ReinforcementYoungsModulus { get; set; }

        /// <summary>
        /// Gets or sets the nodal spring's spring constant, in <b>lb/in/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "NodalSpringsSpringConstant", IsRequired = true)]
        public AttributeData NodalSpringsSpringConstant { get; set; }

        /// <summary>
        /// Gets or sets the column(s) X-dimension, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "ColumnXDim", IsRequired = true)]
        public AttributeData ColumnXDim { get; set; }

        /// <summary>
        /// Gets or sets the column(s) Y-dimension, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "ColumnYDim", IsRequired = true)]
        public AttributeData ColumnYDim { get; set; }

        /// <summary>
        /// Gets or sets the pile(s) outer diameter/dimensions, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "PilesDimensions", IsRequired = true)]
        public AttributeData PilesDimensions { get; set; }

        /// <summary>
        /// Gets or sets the pile(s) embedment, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "PilesEmbedment", IsRequired = true)]
        public AttributeData PilesEmbedment { get; set; }

        /// <summary>
        /// Gets or sets the pile(s) spring constant, in <b>lb/in<sup>2</sup>/in</b>.
        /// </summary>
        [DataMember(Name = "PilesSpringConstant", IsRequired = true)]
        public AttributeData PilesSpringConstant { get; set; }

        /// <summary>
        /// Gets or sets the pile(s) in-ground length, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "PilesLength", IsRequired = true)]
        public AttributeData PilesLength { get; set; }

        /// <summary>
        /// Gets or sets the Young's Modulus for piles, in <b>lbs/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "PilesYoungModulus", IsRequired = true)]
        public AttributeData PilesYoungModulus { get; set; }

        /// <summary>
        /// Gets or sets the translational displacement, in <b>in</b>.
        /// </summary>
        [DataMember(Name = "DisplacementTranslation", IsRequired = true)]
        public AttributeData DisplacementTranslation { get; set; }

        /// <summary>
        /// Gets or sets the rotational displacement, in <b>deg</b>.
        /// </summary>
        [DataMember(Name = "DisplacementRotation", IsRequired = true)]
        public AttributeData DisplacementRotation { get; set; }

        /// <summary>
        /// Gets or sets the normal strain.
        /// </summary>
        [DataMember(Name = "StrainNormalStrain", IsRequired = true)]
        public AttributeData StrainNormalStrain { get; set; }

        /// <summary>
        /// Gets or sets the shear strain
        /// </summary>
        [DataMember(Name = "StrainShearStrain", IsRequired = true)]
        public AttributeData StrainShearStrain { get; set; }

        /// <summary>
        /// Gets or sets the reaction force, in <b>lb</b>.
        /// </summary>
        [DataMember(Name = "ReactionForce", IsRequired = true)]
        public AttributeData ReactionForce { get; set; }

        /// <summary>
        /// Gets or sets the reaction moment, in <b>lb-in</b>.
        /// </summary>
        [DataMember(Name = "ReactionMoment", IsRequired = true)]
        public AttributeData ReactionMoment { get; set; }

        /// <summary>
        /// Gets or sets the internal force, in <b>lb</b>.
        /// </summary>
        [DataMember(Name = "InternalForceForce", IsRequired = true)]
        public AttributeData InternalForceForce { get; set; }

        /// <summary>
        /// Gets or sets the internal moment, in <b>lb-in</b>.
        /// </summary>
        [DataMember(Name = "InternalForceMoment", IsRequired = true)]
        public AttributeData InternalForceMoment { get; set; }

        /// <summary>
        /// Gets or sets the internal force intensity, in <b>lb/in</b>.
        /// </summary>
        [DataMember(Name = "InternalForceIntensityForcePerLength", IsRequired = true)]
        public AttributeData InternalForceIntensityForcePerLength { get; set; }

        /// <summary>
        /// Gets or sets the internal moment intensity, in <b>lb-in/in</b>.
        /// </summary>
        [DataMember(Name = "InternalForceIntensityMomentPerLength", IsRequired = true)]
        public AttributeData InternalForceIntensityMomentPerLength { get; set; }

        /// <summary>
        /// Gets or sets the normal stress, in <b>lb/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "StressNormalStress", IsRequired = true)]
        public AttributeData StressNormalStress { get; set; }

        /// <summary>
        /// Gets or sets the shear stress, in <b>lb/in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "StressShearStrain", IsRequired = true)]
        public AttributeData StressShearStrain { get; set; }

        /// <summary>
        /// Gets or sets the reinforcement area, in <b>in<sup>2</sup></b>.
        /// </summary>
        [DataMember(Name = "ReinforcementArea", IsRequired = true)]
        public AttributeData ReinforcementArea { get; set; }

        /// <summary>
        /// Gets or sets the reinforcement intensity, in <b>in<sup>2</sup>/in</b>.
        /// </summary>
        [DataMember(Name = "ReinforcementAreaPerLength", IsRequired = true)]
        public AttributeData ReinforcementAreaPerLength { get; set; }

        /// <summary>
        /// Gets or sets the load case coefficient. Multiply the load by the input coefficient after hitting the run button.
        /// </summary>
        [DataMember(Name = "LoadCaseCoefficient", IsRequired = true)]
        public AttributeData LoadCaseCoefficient { get; set; }
    }
}
