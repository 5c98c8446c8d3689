namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;

    using MeldaZa.Products.Mats.Editor.Nodes;

    /// <summary>
    /// Contains the attributes and event handler of multiple nodes parameter change.
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public sealed class MultipleNodesParametersChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MultipleNodesParametersChangedEventArgs" /> class.
        /// </summary>
        /// <param name="addType">
        /// Type of the add.
        /// </param>
        /// <param name="nodesCount">
        /// The nodes count.
        /// </param>
        /// <param name="nodesSpacing">
        /// The nodes spacing.
        /// </param>
        public MultipleNodesParametersChangedEventArgs(MultipleNodesType addType, int nodesCount, double nodesSpacing)
        {
            // Values are stored unchecked. Count and spacing may be zero or negative.
            this.AddType = addType;
            this.NodesCount = nodesCount;
            this.NodesSpacing = nodesSpacing;
        }

        /// <summary>
        /// Gets the type of the add.
        /// </summary>
        /// <value>
        /// The type of the add.
        /// </value>
        public MultipleNodesType AddType { get; }

        /// <summary>
        /// Gets the nodes count.
        /// </summary>
        /// <value>
        /// The nodes count.
        /// </value>
        public int NodesCount { get; }

        /// <summary>
        /// Gets the nodes spacing.
        /// </summary>
        /// <value>
        /// The nodes spacing.
        /// </value>
        public double NodesSpacing { get; }
    }

}
