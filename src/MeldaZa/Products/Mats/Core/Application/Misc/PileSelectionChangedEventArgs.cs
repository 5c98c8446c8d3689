namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;

    using MeldaZa.Products.Mats.Model.Entities;

    /// <summary>
    /// Contains the attributes and event handler of pile change
    /// </summary>
    public sealed class PileSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PileSelectionChangedEventArgs" /> class.
        /// </summary>
        /// <param name="pileDefinition">
        /// The pile definition.
        /// </param>
        public PileSelectionChangedEventArgs(PileDefinitionModel pileDefinition)
        {
            // The value is stored as given. A null pile is not rejected.
            this.Pile = pileDefinition;
        }

        /// <summary>
        /// Gets the pile.
        /// </summary>
        /// <value>
        /// The pile.
        /// </value>
        public PileDefinitionModel Pile { get; }
    }

}
