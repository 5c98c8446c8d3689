using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    /// <summary>
    /// Extensions methods for working with sets.
    /// </summary>
    public static class HashSetExtensions
    {
        /// <summary>
        /// Adds the specified items to a hash-set.
        /// </summary>
        /// <typeparam name="T">The item type of the <paramref name="hashSet"/>.</typeparam>
        /// <param name="hashSet">The set to which to add items.</param>
        /// <param name="items">The items to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hashSet"/> is <c>null</c>.<para>-or-</para><paramref name="items"/> is <c>null</c>.</exception>
        public static void AddRange<T>(this ISet<T> hashSet, IEnumerable<T> items)
        {
            if (hashSet == null)
            {
                throw new ArgumentNullException("hashSet");
            }
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            foreach (var item in items)
            {
                // ISet.Add returns false for an item already present. That result is ignored, so
                // duplicates are skipped without an error.
                hashSet.Add(item);
            }
        }

        /// <summary>
        /// Performs the specified action for each element within a existing enumerable. The values do not get projected into another enumerable.
        /// </summary>
        /// <typeparam name="TItem">The item type of the <paramref name="hashSet"/>.</typeparam>
        /// <param name="hashSet">The set to which to add items.</param>
        /// <param name="action">The action to perform on each item of the set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hashSet"/> is <c>null</c>.<para>-or-</para><paramref name="action"/> is <c>null</c>.</exception>
        public static void ForEachItem<TItem>(this IEnumerable<TItem> hashSet, Action<TItem> action)
        {
            if (hashSet == null)
            {
                throw new ArgumentNullException("hashSet");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            // This enumerates eagerly, so the action has run on every item before return. Changing
            // a List or HashSet inside the action makes its enumerator throw.
            foreach (var item in hashSet)
            {
                action.Invoke(item);
            }
        }

        /// <summary>
        /// Iterates over each element of the collection (<paramref name="items"/>), selects the value using the provided selector and returns the results in another enumerable.
        /// </summary>
        /// <typeparam name="TItem">The item type of the set.</typeparam>
        /// <param name="items">The set.</param>
        /// <param name="selector">The selector.</param>
        /// <exception cref="ArgumentNullException"><paramref name="items"/> is <c>null</c>.<para>-or-</para><paramref name="selector"/> is <c>null</c>.</exception>
        /// <example>
        /// <code source="Infrastructure.CS/Extensions/EnumerableExtensionsExample.cs" region="ExampleForEachElement_ienumerable" />
        /// </example>
        public static IEnumerable<TResult> ForEachElement<TItem, TResult>(this IEnumerable<TItem> items, Func<TItem, TResult> selector)
        {
            // Because this method is an iterator, these null checks run only when the result is
            // first enumerated, not at the call.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (selector == null)
            {
                throw new ArgumentNullException("selector");
            }
            foreach (var item in items)
            {
                // The selector runs lazily, per item and per enumeration of the result, so
                // enumerating twice calls it twice.
                yield return selector.Invoke(item);
            }
        }

        /// <summary>
        /// Iterates over each element of the collection (<paramref name="items"/>), selects the value using the provided selector and returns the results in another enumerable.
        /// </summary>
        /// <typeparam name="TItem">The item type of the set.</typeparam>
        /// <param name="items">The set.</param>
        /// <param name="selector">The selector.</param>
        /// <exception cref="ArgumentNullException"><paramref name="items"/> is <c>null</c>.<para>-or-</para><paramref name="selector"/> is <c>null</c>.</exception>
        /// <example>
        /// <code source="Infrastructure.CS/Extensions/EnumerableExtensionsExample.cs" region="ExampleForEachElement_ilist" />
        /// </example>
        public static IList<TResult> ForEachElement<TItem, TResult>(this IList<TItem> items, Func<TItem, TResult> selector)
        {
            // A variable typed as a list binds to this eager overload instead of the lazy
            // IEnumerable one, so here the checks run at the call.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (selector == null)
            {
                throw new ArgumentNullException("selector");
            }

            // Capacity comes from Count up front, so the list never regrows. The results are built
            // immediately, unlike the lazy overload.
            var result = new List<TResult>(items.Count);
            foreach (var item in items)
            {
                result.Add(selector.Invoke(item));
            }

            return result;
        }

        /// <summary>
        /// Performs the specified action for each element within a list. The values do not get projected into another collection.
        /// </summary>
        /// <typeparam name="TItem">The item type of the <paramref name="list"/>.</typeparam>
        /// <param name="list">The list.</param>
        /// <param name="action">The action to perform on each item of the set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="list"/> is <c>null</c>.<para>-or-</para><paramref name="action"/> is <c>null</c>.</exception>
        public static void ForEachItem<TItem>(this IList<TItem> list, Action<TItem> action)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            // The index loop rereads Count on each pass, so items the action appends are visited
            // too, and no enumerator is invalidated.
            for (int i = 0; i < list.Count; i++)
            {
                action.Invoke(list[i]);
            }
        }

        /// <summary>
        /// Performs the specified action for each element within a existing enumerable. The values do not get projected into another enumerable.
        /// </summary>
        /// <typeparam name="TItem">The item type of the <paramref name="hashSet"/>.</typeparam>
        /// <param name="hashSet">The set to which to add items.</param>
        /// <param name="action">The action to perform on each item of the set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hashSet"/> is <c>null</c>.<para>-or-</para><paramref name="action"/> is <c>null</c>.</exception>
        public static void ForEachItem<TItem>(this IEnumerable<TItem> hashSet, Action<TItem, int> action)
        {
            if (hashSet == null)
            {
                throw new ArgumentNullException("hashSet");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            // The index counts from 0 in enumeration order. For an unordered set it only marks
            // position within this pass.
            int i = 0;
            foreach (var item in hashSet)
            {
                // The post-increment passes the current index before bumping it, so the first item
                // gets 0.
                action.Invoke(item, i++);
            }
        }
    }
}
