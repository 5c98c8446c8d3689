/*
 * Extension helpers for sequences and collections: running an action on every element, checking
 * whether an index falls inside a collection's count, and removing a batch of items from a
 * collection.
 */
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Enumerates the sequence once and calls action on each element in the order the sequence
        /// yields them.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, System.Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        public static bool IsInRange<T>(this IReadOnlyList<T> collection, int index)
        {
            ValidationHelper.IsNotNull(collection, nameof(collection), Component.GUIFramework, "{CE23346D-B9FE-4447-A9D0-C137AEAB394D}");

            // Valid indexes run from 0 to Count - 1, so for 3 items, 2 is in range while -1 and 3
            // are not, and an empty collection has no valid index.
            return index >= 0 && index < collection.Count;
        }

        public static bool IsInRange<T>(this IReadOnlyCollection<T> collection, int index)
        {
            ValidationHelper.IsNotNull(collection, nameof(collection), Component.GUIFramework, "{CE23346D-B9FE-4447-A9D0-C137AEAB394D}");

            return index >= 0 && index < collection.Count;
        }

        public static void RemoveItems<TItem>(this ICollection<TItem> collection, IEnumerable<TItem> items)
        {
            ValidationHelper.IsNotNull(collection, nameof(collection), Component.Infrastructure, "{20CAAAD7-FFD2-4229-8B8F-3588546E1995}");

            // A null items sequence means nothing to remove, so the collection is left unchanged.
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                // ICollection.Remove takes out one matching entry per call, so an item listed
                // twice removes two occurrences, and an absent item is skipped.
                collection.Remove(item);
            }
        }
    }
}
