using System;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Internal visual element to calculate correctly markers for restrained nodes.
    /// </summary>
    internal sealed class Restraint
    {
        /// <summary>
        /// The slaved node for the restraint
        /// </summary>
        private SlavedNodeDefinitionModel slavedNode;

        /// <summary>
        /// If true, the node is fixed
        /// </summary>
        private Boolean fixedFlag;

        /// <summary>
        /// Gets or sets the slaved node.
        /// </summary>
        public SlavedNodeDefinitionModel SlavedNode
        {
            get { return this.slavedNode; }
            set
            {
                this.slavedNode = value;
                // A slaved node means the restraint is not fixed; setting null marks it fixed.
                this.fixedFlag = value == null ? true : false;
            }
        }

        /// <summary>
        /// If true, the node is fixed
        /// </summary>
        public Boolean Fixed
        {
            get { return this.fixedFlag; }
            set
            {
                // Setting Fixed always drops the slaved node, even when the value is false, so the
                // two states never hold at once.
                this.slavedNode = null;
                this.fixedFlag = value;
            }
        }
    }
}
