using System.Collections;
using System.Collections.Generic;
using System.Linq;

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
    public class OrderedSet<T> : ISet<T>, IReadOnlyOrderedSet<T>
    {
        private readonly Dictionary<T, LinkedListNode<T>> nodes;
        private readonly LinkedList<T> items = new LinkedList<T>();

        public OrderedSet()
            : this(EqualityComparer<T>.Default)
        {
        }

        public OrderedSet(IEqualityComparer<T> comparer)
        {
            nodes = new Dictionary<T, LinkedListNode<T>>(comparer ?? EqualityComparer<T>.Default);
        }

        public OrderedSet(IEnumerable<T> collection, IEqualityComparer<T> comparer = null)
            : this(comparer)
        {
            UnionWith(collection);
        }

        public int Count => nodes.Count;

        public bool IsReadOnly => false;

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

        void ICollection<T>.Add(T item) => Add(item);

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

        public void Clear()
        {
            nodes.Clear();
            items.Clear();
        }

        public bool Contains(T item) => nodes.ContainsKey(item);

        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public void UnionWith(IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                Add(item);
            }
        }

        public void ExceptWith(IEnumerable<T> other)
        {
            foreach (var item in other)
            {
                Remove(item);
            }
        }

        public void IntersectWith(IEnumerable<T> other)
        {
            var keep = new HashSet<T>(other, nodes.Comparer);
            foreach (var item in items.Where(item => !keep.Contains(item)).ToList())
            {
                Remove(item);
            }
        }

        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            foreach (var item in new HashSet<T>(other, nodes.Comparer))
            {
                if (!Remove(item))
                {
                    Add(item);
                }
            }
        }

        public bool IsSubsetOf(IEnumerable<T> other) => ToHashSet().IsSubsetOf(other);

        public bool IsSupersetOf(IEnumerable<T> other) => ToHashSet().IsSupersetOf(other);

        public bool IsProperSubsetOf(IEnumerable<T> other) => ToHashSet().IsProperSubsetOf(other);

        public bool IsProperSupersetOf(IEnumerable<T> other) => ToHashSet().IsProperSupersetOf(other);

        public bool Overlaps(IEnumerable<T> other) => other.Any(Contains);

        public bool SetEquals(IEnumerable<T> other) => ToHashSet().SetEquals(other);

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private HashSet<T> ToHashSet() => new HashSet<T>(items, nodes.Comparer);
    }

    public static class OrderedSetExtensions
    {
        /// <summary>
        /// An ordered set of the items (duplicates dropped, first occurrence kept).
        /// </summary>
        public static OrderedSet<T> ToOrderedSet<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer = null) =>
            new OrderedSet<T>(source, comparer);
    }
}
