using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    /// <summary>
    /// Helpers for walking trees supplied through selector delegates.
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// Walks up to get the ancestors of the specified node.
        /// </summary>
        /// <typeparam name="TNode">The node type.</typeparam>
        /// <param name="node">The node.</param>
        /// <param name="parentSelector">The parent selector.</param>
        /// <returns>
        /// The collection of ancestors.
        /// </returns>
        public static ICollection<TNode> Ancestors<TNode>(TNode node, Func<TNode, TNode> parentSelector)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            if (parentSelector == null)
            {
                throw new ArgumentNullException("parentSelector");
            }

            var ancestors = new List<TNode>();

            ancestors.Add(node);

            var ancestor = parentSelector(node);

            while (ancestor != null)
            {
                ancestors.Add(ancestor);

                ancestor = parentSelector(ancestor);
            }

            return ancestors;
        }

        /// <summary>
        /// Depth-first pre-order from each root in turn; a null children result counts as a leaf.
        /// </summary>
        public static void ForEach<TNode>(IEnumerable<TNode> roots, Func<TNode, IEnumerable<TNode>> childrenSelector, Action<TNode> action)
        {
            if (roots == null)
            {
                throw new ArgumentNullException("roots");
            }

            if (childrenSelector == null)
            {
                throw new ArgumentNullException("childrenSelector");
            }

            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            var stack = new Stack<TNode>();

            foreach (var root in roots)
            {
                stack.Push(root);

                while (stack.Count > 0)
                {
                    var node = stack.Pop();

                    action(node);

                    var children = childrenSelector(node);

                    if (children != null)
                    {
                        // Reversed before pushing so the first child is popped and visited first.
                        var reverseChildren = children.ToList();
                        reverseChildren.Reverse();
                        stack.Push(reverseChildren);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes all the specified items to the top of the stack.
        /// </summary>
        /// <param name="stack">The stack.</param>
        /// <param name="items">The items to be pushed to the top of the stack.</param>
        public static void Push<TItem>(this Stack<TItem> stack, IEnumerable<TItem> items)
        {
            if (stack == null)
            {
                throw new ArgumentNullException("stack");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (var item in items)
            {
                stack.Push(item);
            }
        }
    }
}
