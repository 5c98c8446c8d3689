namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;

    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.Products.Mats.Model.Entities;

    /// <summary>
    /// Contains the attributes and event handlers of slab change
    /// </summary>
    public sealed class SlabSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SlabSelectionChangedEventArgs" /> class.
        /// </summary>
        /// <param name="slab">
        /// The slab.
        /// </param>
        /// <param name="slabType">
        /// The slab type.
        /// </param>
        public SlabSelectionChangedEventArgs(SlabDefinitionModel slab, ShapeType slabType)
        {
            this.Slab = slab;
            this.SlabType = slabType;
        }

        /// <summary>
        /// Gets the slab.
        /// </summary>
        /// <value>
        /// The slab.
        /// </value>
        public SlabDefinitionModel Slab { get; }

        /// <summary>
        /// Gets the type of the slab.
        /// </summary>
        /// <value>
        /// The type of the slab.
        /// </value>
        public ShapeType SlabType { get; }
    }

}
