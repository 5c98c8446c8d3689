using System;
using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    /// <summary>
    /// Definition of an individual slaved node restraint.
    /// </summary>
    public sealed class SlavedNodeDefinition : ILabeledDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SlavedNodeDefinition" /> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="slave">The slave.</param>
        /// <param name="isDefault">if set to <c>true</c> [is default].</param>
        public SlavedNodeDefinition(string label, DegreeOfFreedom slave, bool isDefault)
        {
            // No argument is validated here, so a null or empty label, or a duplicate of another
            // definition's label, is stored as given.
            this.Label = label;
            this.Slave = slave;
            this.IsDefault = isDefault;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SlavedNodeDefinition"/> by using deep copy.
        /// </summary>
        /// <param name="other">The <see cref="SlavedNodeDefinition"/> to copy</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="other"/></exception>
        public SlavedNodeDefinition(SlavedNodeDefinition other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Copy the data
            this.Label = other.Label;
            // DegreeOfFreedom is copied by assignment, so this is a full copy only as far as that
            // type is a value type; the label string is shared, which is harmless because strings
            // are immutable.
            this.Slave = other.Slave;
            // The default flag is copied as is, so a copy of the default definition is also marked
            // default until a caller clears one of the two.
            this.IsDefault = other.IsDefault;
        }

#pragma warning disable S1104 // Fields should not have public accessibility

        private static readonly string prefix = "Slv"; // prefix for auto-generated labels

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
                // The setter accepts any value, including null; uniqueness of labels among
                // definitions is not enforced by this class.
                this.label = value;
            }
        }

        //
        // ISlavedNodeDefinition implementation
        //
        private DegreeOfFreedom slave;

        /// <summary>
        /// Gets or sets the degrees of freedom to be slaved.
        /// </summary>
        /// <value>
        /// The degrees of freedom to be slaved.
        /// </value>
        public DegreeOfFreedom Slave
        {
            get
            {
                return this.slave;
            }

            set
            {
                // No check is made that the value names any degree of freedom; combined flags and
                // zero are stored unchanged.
                this.slave = value;
            }
        }

        private bool isDefaultDefinition;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default slaved node definition.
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
                // Nothing here keeps a single default among several definitions; whoever sets this
                // flag must clear it on the others.
                this.isDefaultDefinition = value;
            }
        }
    }
}
