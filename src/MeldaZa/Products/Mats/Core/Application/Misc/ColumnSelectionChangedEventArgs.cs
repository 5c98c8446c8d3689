namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;

    using MeldaZa.Products.Mats.Model.Entities;

    /// <summary>
    /// Contains the attributes and event handlers of column change.
    /// </summary>
    public sealed class ColumnSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnSelectionChangedEventArgs"/> class.
        /// </summary>
        /// <param name="columnDefinition">
        /// The column definition.
        /// </param>
        public ColumnSelectionChangedEventArgs(ColumnDefinitionModel columnDefinition)
        {
            // Stored as given. Null is not rejected.
            this.Column = columnDefinition;
        }

        /// <summary>
        /// Gets the column.
        /// </summary>
        /// <value>
        /// The column.
        /// </value>
        public ColumnDefinitionModel Column { get; }
    }

}
