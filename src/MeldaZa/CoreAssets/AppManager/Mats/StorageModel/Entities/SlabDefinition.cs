using System;
using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Definition of an individual slab.
    /// </summary>
    public sealed class SlabDefinition : ILabeledDefinition
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SlabDefinition"/>.
        /// </summary>
        public SlabDefinition()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SlabDefinition"/> by using deep copy.
        /// </summary>
        /// <param name="other">The <see cref="SlabDefinition"/> to copy</param>
        /// <exception cref="ArgumentNullException"><paramref name="other"/></exception>
        public SlabDefinition(SlabDefinition other)
        {
            // Guards the copy constructor; without this check the first member access would throw
            // a NullReferenceException instead of a named argument exception.
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Copy the data
            this.Label = other.Label;
            // Thickness and offset are copied together because the offset is measured against half
            // of the overall thickness; copying one without the other would shift the slab level.
            this.Thickness = other.Thickness;
            this.Offset = other.Offset;
            this.IsDefault = other.IsDefault;

            // Soil, concrete, reinforcement and design parameters are held as labels of other
            // definitions, so the copy refers to the same definitions rather than duplicating
            // them.
            this.Soil = other.Soil;
            this.Concrete = other.Concrete;
            this.Reinforcement = other.Reinforcement;
            // The referenced definitions are not checked to exist; a label that no longer resolves
            // is copied unchanged.
            this.DesignParameters = other.DesignParameters;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SlabDefinition"/>.
        /// </summary>
        /// <param name="label">The unique label identifier uses to reference the assignment in the document.</param>
        /// <param name="thickness">the slab thickness.</param>
        /// <param name="offset">The thickness offset. This is the difference between slab level and 1/2 of the overall thickness</param>
        /// <param name="isDefault">true to set this instance to be default.</param>
        /// <param name="soil">the reference to soil definition.</param>
        /// <param name="concrete">The reference to concrete definition.</param>
        /// <param name="reinforcement">The reference to reinforcement settings definition.</param>
        /// <param name="designParameters">The reference to design parameters definition.</param>
        public SlabDefinition(string label, double thickness, double offset, bool isDefault, string soil, string concrete, string reinforcement, string designParameters)
        {
            // Assignment order has no effect because every setter only stores its value; none of
            // the setters read another property.
            this.Offset = offset;
            this.IsDefault = isDefault;
            this.Label = label;
            // No check relates thickness to offset, so an offset larger than half the thickness is
            // accepted.
            this.Thickness = thickness;
            this.Soil = soil;
            this.Concrete = concrete;
            this.Reinforcement = reinforcement;
            this.DesignParameters = designParameters;
        }

#pragma warning disable S1104 // Fields should not have public accessibility

        private static readonly string prefix = "Slab"; // prefix for auto-generated label

#pragma warning restore S1104 // Fields should not have public accessibility

        /// <summary>
        /// Gets the label prefix used for auto-generated labels.
        /// </summary>
        /// <value>
        /// The label prefix used for auto-generated labels.
        /// </value>
        public static string LabelPrefix => prefix;

        //
        // IDefinition implementation
        //
        private string label;

        /// <summary>
        /// Gets or sets the unique label identifier uses to reference the assignment in the document.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label
        {
            get
            {
                return this.label;
            }

            set
            {
                // A shape refers to its slab through this label, so renaming a slab leaves shapes
                // holding the old label unless they are updated too.
                this.label = value;
            }
        }

        //
        // ISlabDefinition implementation
        //
        private double thickness;

        /// <summary>
        /// Gets or sets the slab thickness.
        /// </summary>
        /// <value>
        /// The slab thickness.
        /// </value>
        public double Thickness
        {
            get
            {
                return this.thickness;
            }

            set
            {
                this.thickness = value;
            }
        }

        private double offset;

        /// <summary>
        /// Gets or sets the thickness offset. This is the difference between slab level and 1/2 of the overall thickness.
        /// </summary>
        /// <value>
        /// The thickness offset.
        /// </value>
        public double Offset
        {
            get
            {
                return this.offset;
            }

            set
            {
                // Example: for a slab 600 thick whose level is 350 above the bottom face, the
                // offset from half the thickness (300) is 50.
                this.offset = value;
            }
        }

        private bool isDefaultDefinition;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is the default definition for model.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is default definition; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefault
        {
            get
            {
                return this.isDefaultDefinition;
            }

            set
            {
                // Keeping a single default slab among many is not enforced here; the managing code
                // must clear the flag on the previous default.
                this.isDefaultDefinition = value;
            }
        }

        private string soilDef;

        /// <summary>
        /// Gets or sets the reference to soil definition.
        /// </summary>
        /// <value>
        /// The soil.
        /// </value>
        public string Soil
        {
            get
            {
                return this.soilDef;
            }

            set
            {
                // This holds a soil label, not a soil object; null or a label with no matching
                // soil is accepted.
                this.soilDef = value;
            }
        }

        private string concreteDef;

        /// <summary>
        /// Gets or sets the concrete definition.
        /// </summary>
        /// <value>
        /// The concrete.
        /// </value>
        public string Concrete
        {
            get
            {
                return this.concreteDef;
            }

            set
            {
                this.concreteDef = value;
            }
        }

        private string reinforcementDef;

        /// <summary>
        /// Gets or sets the reference to reinforcement settings definition.
        /// </summary>
        /// <value>
        /// The reinforcement.
        /// </value>
        public string Reinforcement
        {
            get
            {
                return this.reinforcementDef;
            }

            set
            {
                this.reinforcementDef = value;
            }
        }

        private string designParametersDef;

        /// <summary>
        /// Gets or sets the reference to design parameters definition.
        /// </summary>
        /// <value>
        /// The design parameters.
        /// </value>
        public string DesignParameters
        {
            get
            {
                return this.designParametersDef;
            }

            set
            {
                this.designParametersDef = value;
            }
        }
    }
}
