/*
 * Holds one entity of a tree with its child nodes, a depth and its parent; the code here neither
 * sets nor checks these values.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    public sealed class HierarchyNode<T> where T : class
    {
        public T Entity { get; set; }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<HierarchyNode<T>> ChildNodes { get; set; }

        public int Depth { get; set; }

        /// <summary>
        /// Holds the parent entity itself, not its node.
        /// </summary>
        public T Parent { get; set; }
    }
}
