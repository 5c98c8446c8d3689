namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;
    using System.Collections.Generic;

    using MeldaZa.Products.Mats.Model.Entities.Others;

    /// <summary>
    /// Contains the attributes and event handlers of structural grid change
    /// </summary>
    public sealed class GridSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridSelectionChangedEventArgs" /> class.
        /// </summary>
        /// <param name="gridLines">
        /// The grid lines.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="gridLines"/> is <c>null</c>.
        /// </exception>
        public GridSelectionChangedEventArgs(IReadOnlyList<GridLineModel> gridLines)
        {
            // Unlike the other selection event args, a null list is rejected here.
            this.GridLines = gridLines ?? throw new ArgumentNullException(nameof(gridLines));
        }

        /// <summary>
        /// Gets the structural grid lines.
        /// </summary>
        /// <value>
        /// The structural grid lines.
        /// </value>
        public IReadOnlyList<GridLineModel> GridLines { get; }
    }

}
