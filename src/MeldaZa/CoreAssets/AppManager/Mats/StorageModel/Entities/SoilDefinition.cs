using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Definition of an individual soil.
    /// </summary>
    public sealed class SoilDefinition : ILabeledDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SoilDefinition" /> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="subgradeModulus">The subgrade modulus.</param>
        /// <param name="allowablePressure">The allowable pressure.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public SoilDefinition(string label, double subgradeModulus, double allowablePressure, bool isDefault)
        {
            // Values are stored without range checks, so a zero or negative subgrade modulus or
            // allowable pressure is accepted.
            this.Label = label;
            this.SubgradeModulus = subgradeModulus;
            this.AllowablePressure = allowablePressure;
            this.IsDefault = isDefault;
        }

#pragma warning disable S1104 // Fields should not have public accessibility

        private static readonly string prefix = "Soil"; // prefix for auto-generated labels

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
                // A slab refers to its soil by this label, so renaming a soil here does not update
                // slabs that still hold the old label.
                this.label = value;
            }
        }

        //
        // ISoilDefinition implementation
        //
        private double subgradeModulus;

        /// <summary>
        /// Gets or sets the subgrade modulus of the soil.
        /// </summary>
        /// <value>
        /// The subgrade modulus.
        /// </value>
        public double SubgradeModulus
        {
            get
            {
                return this.subgradeModulus;
            }

            set
            {
                // Stored as a plain double with no unit conversion; callers must keep one unit
                // system across the model.
                this.subgradeModulus = value;
            }
        }

        private double allowablePressure;

        /// <summary>
        /// Gets or sets the allowable pressure of the soil.
        /// </summary>
        /// <value>
        /// The allowable pressure.
        /// </value>
        public double AllowablePressure
        {
            get
            {
                return this.allowablePressure;
            }

            set
            {
                // No relation to the subgrade modulus is checked; either value may be set
                // independently.
                this.allowablePressure = value;
            }
        }

        private bool isDefaultDefinition;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is the default definition.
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
                // Only the flag is stored; keeping exactly one default soil is up to the code that
                // manages the collection.
                this.isDefaultDefinition = value;
            }
        }

        /// <summary>
        /// Clones this instance and returns a new instance of type <see cref="SoilDefinition"/> with the same
        /// property values as the current instance.
        /// </summary>
        /// <returns>A new instance of type <see cref="SoilDefinition"/> with the same property values as the current instance.</returns>
        public SoilDefinition Clone()
        {
            // All members are a string, doubles and a bool, so this constructor call yields an
            // independent copy; the default flag is copied too, so the clone also claims to be
            // default.
            return new SoilDefinition(this.Label, this.SubgradeModulus, this.AllowablePressure, this.IsDefault);
        }
    }
}
