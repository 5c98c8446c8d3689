using System.Collections;
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    /// <summary>
    /// A read-only view of a set that keeps its items in the order they were added.
    /// </summary>
    public interface IReadOnlyOrderedSet<T> : IReadOnlyCollection<T>
    {
        bool Contains(T item);
    }

    /// <summary>
    /// A set that keeps its items in the order they were added (enumeration follows that order).
    /// </summary>
    public class OrderedSet<T> : IReadOnlyOrderedSet<T>
    {
        private readonly Dictionary<T, LinkedListNode<T>> nodes = new Dictionary<T, LinkedListNode<T>>();
        private readonly LinkedList<T> items = new LinkedList<T>();

        public OrderedSet()
        {
        }

        public OrderedSet(IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                Add(item);
            }
        }

        public int Count => nodes.Count;

        /// <summary>
        /// Adds the item at the end; false when it is already in the set (its place stays).
        /// </summary>
        public bool Add(T item)
        {
            if (nodes.ContainsKey(item))
            {
                return false;
            }

            nodes[item] = items.AddLast(item);
            return true;
        }

        public bool Remove(T item)
        {
            if (!nodes.TryGetValue(item, out var node))
            {
                return false;
            }

            nodes.Remove(item);
            items.Remove(node);
            return true;
        }

        public bool Contains(T item) => nodes.ContainsKey(item);

        /// <summary>
        /// Removes the items of <paramref name="other"/> from the set.
        /// </summary>
        public void ExceptWith(IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                Remove(item);
            }
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class OrderedSetExtensions
    {
        /// <summary>
        /// An ordered set of the items (duplicates dropped, first occurrence kept).
        /// </summary>
        public static OrderedSet<T> ToOrderedSet<T>(this IEnumerable<T> source) => new OrderedSet<T>(source);
    }
}
