/*
 * Holds one slab definition for the grid: its label, thickness and offset plus references to the
 * soil, concrete, reinforcement and design-parameter definitions it uses. Each property setter
 * goes through SetProperty, but the constructors write the fields directly, so building an
 * instance does not go through those setters. The model can be built from values, from another
 * model, or from a stored SlabDefinition. ModelCopy and the copy constructor share the
 * sub-definitions with their source instead of cloning them. CompareProperties compares every
 * value except the label.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using System;

namespace MeldaZa.Products.Mats.Model.Entities
{
    [ValidatorSource(typeof(ISlabValidator))]
    public sealed class SlabDefinitionModel : ValidatableDefinitionBase, ISlabDefinitionGridRow, IDefinitionWithLabel
    {
        #region Constructor

        /// <summary> Required by serializer </summary>
        public SlabDefinitionModel() : this(label: null, thickness: 0, soil: null, concrete: null, reinforcement: null, designParameters: null)
        {
        }

        /// <summary>
        /// Offset is not a parameter here and stays zero. Callers that need it, such as ModelCopy,
        /// set it afterwards.
        /// </summary>
        public SlabDefinitionModel(string label, double thickness, SoilDefinitionModel soil,
            ConcreteDefinitionModel concrete, ReinforcementDefinitionModel reinforcement, DesignParametersDefinitionModel designParameters)
        {
            this.label = label;
            this.thickness = thickness;
            this.soil = soil;
            this.concrete = concrete;
            this.reinforcement = reinforcement;
            this.designParameters = designParameters;
        }

        /// <summary>
        /// Shallow copy of label, thickness, offset and the referenced sub-definitions.
        /// </summary>
        public SlabDefinitionModel(SlabDefinitionModel slabDefinitionModel)
        {
            this.label = slabDefinitionModel.Label;
            this.thickness = slabDefinitionModel.Thickness;
            this.offset = slabDefinitionModel.Offset;
            this.soil = slabDefinitionModel.Soil;
            this.concrete = slabDefinitionModel.Concrete;
            this.reinforcement = slabDefinitionModel.Reinforcement;
            this.designParameters = slabDefinitionModel.DesignParameters;
        }

        /// <summary>
        /// Copies only the scalar values and IsDefault from storage. Soil, Concrete, Reinforcement
        /// and DesignParameters are left null, so they must be assigned before CompareProperties is
        /// called on this instance.
        /// </summary>
        internal SlabDefinitionModel(SlabDefinition slabDefinition)
        {
            if (slabDefinition == null) throw new ArgumentNullException(nameof(slabDefinition));

            this.label = slabDefinition.Label;
            this.thickness = slabDefinition.Thickness;
            this.offset = slabDefinition.Offset;
            this.IsDefault = slabDefinition.IsDefault;
        }

        #endregion Constructor

        #region Properties

        private string label;

        public string Label
        {
            get => label;
            set => this.SetProperty(ref label, value);
        }

        #region Thickness

        private double thickness;

        public double Thickness
        {
            get => thickness;
            set => this.SetProperty(ref thickness, value);
        }

        #endregion Thickness

        #region Offset

        private double offset;

        public double Offset
        {
            get => offset;
            set => this.SetProperty(ref offset, value);
        }

        #endregion Offset

        #region Soil

        private SoilDefinitionModel soil;

        public SoilDefinitionModel Soil
        {
            get => soil;
            set => this.SetProperty(ref soil, value);
        }

        #endregion Soil

        #region Concrete

        private ConcreteDefinitionModel concrete;

        public ConcreteDefinitionModel Concrete
        {
            get => concrete;
            set => this.SetProperty(ref concrete, value);
        }

        #endregion Concrete

        #region Reinforcement

        private ReinforcementDefinitionModel reinforcement;

        public ReinforcementDefinitionModel Reinforcement
        {
            get => reinforcement;
            set => this.SetProperty(ref reinforcement, value);
        }

        #endregion Reinforcement

        #region DesignParameters

        private DesignParametersDefinitionModel designParameters;

        public DesignParametersDefinitionModel DesignParameters
        {
            get => designParameters;
            set => this.SetProperty(ref designParameters, value);
        }

        #endregion DesignParameters

        #endregion Properties

        #region Methods

        /// <summary>
        /// The copy carries the offset. The sub-definitions are shared with the source.
        /// </summary>
        public override object ModelCopy()
        {
            // Offset is set through the object initializer after the constructor has run, so it
            // passes through the Offset setter. IsDefault is not carried over.
            return new SlabDefinitionModel(Label, Thickness, Soil, Concrete, Reinforcement, DesignParameters) { Offset = Offset };
        }

        /// <summary>
        /// Concrete, Reinforcement and DesignParameters on this instance must be non-null, because
        /// they are called without a null check. Nulls on the other side are passed on to their
        /// CompareProperties. For example, slabs labelled "S1" and "S2" that have equal thickness,
        /// offset and equal sub-definitions compare true.
        /// </summary>
        public bool CompareProperties(SlabDefinitionModel other)
        {
            // Label takes no part in the comparison. A null other gives false at once. Soil counts
            // as equal when both sides are null. Because "&" is used, every other term is
            // evaluated.
            return other != null && (this.Thickness == other.Thickness) & (this.Offset == other.Offset) &
                   (this.Soil?.CompareProperties(other.Soil) ?? (other.Soil == null)) &
                   (this.Concrete.CompareProperties(other.Concrete)) &
                   (this.Reinforcement.CompareProperties(other.Reinforcement)) &
                   this.DesignParameters.CompareProperties(other.DesignParameters);
        }

        #endregion Methods
    }
}
