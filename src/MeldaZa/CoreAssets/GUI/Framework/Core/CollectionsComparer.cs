using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.GUI.Framework.Core
{
    public static class CollectionsComparer
    {
        /// <summary>
        /// Determines whether the specified dictionaries are equal.
        /// </summary>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="first">The first dictionary.</param>
        /// <param name="second">The second dictionary.</param>
        /// <param name="valueComparer">The value comparer.</param>
        /// <returns><c>true</c> if both dictionaries contain the same keys and values.</returns>
        public static bool AreDictionariesEqual<TKey, TValue>(IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second, IEqualityComparer<TValue> valueComparer)
        {
            // Reference equality also makes two nulls equal.
            if (first == second) return true;
            if ((first == null) || (second == null)) return false;
            // With equal counts, finding every key of first in second proves both hold the same
            // key set.
            if (first.Count != second.Count) return false;

            // A null comparer falls back to the default equality of TValue.
            valueComparer = valueComparer ?? EqualityComparer<TValue>.Default;

            foreach (var kvp in first)
            {
                TValue secondValue;
                // Keys are matched with second's own key comparer.
                if (!second.TryGetValue(kvp.Key, out secondValue)) return false;
                if (!valueComparer.Equals(kvp.Value, secondValue)) return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified lists are equal.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="first">The first list.</param>
        /// <param name="second">The second list.</param>
        /// <returns><c>true</c> if both list contain the same values.</returns>
        public static bool AreListsEqual<T>(IList<T> first, IList<T> second)
        {
            // Reference equality also makes two nulls equal.
            if (first == second) return true;
            if ((first == null) || (second == null)) return false;
            if (first.Count != second.Count) return false;

            // see https://stackoverflow.com/questions/50098/comparing-two-collections-for-equality-irrespective-of-the-order-of-items-in-the
            var elementCounts = new Dictionary<T, int>();
            foreach (T value in first)
            {
                if (elementCounts.ContainsKey(value))
                    elementCounts[value]++;
                else
                    elementCounts.Add(value, 1);
            }

            // A value missing from first ends the comparison at once.
            foreach (T value in second)
            {
                if (elementCounts.ContainsKey(value))
                    elementCounts[value]--;
                else
                    return false;
            }
 
            // Every count must fall back to zero. Example: [a, a, b] against [a, b, b] leaves a at
            // 1 and b at -1, so false.
            return elementCounts.Values.All(c => c == 0);
            
        }
        /// <summary>
        /// Determines whether the specified lists are equal.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="first">The first list.</param>
        /// <param name="second">The second list.</param>
        /// <returns><c>true</c> if both list contain the same values.</returns>
        public static bool AreListsEqual<T>(IReadOnlyList<T> first, IReadOnlyList<T> second)
        {
            // Same counting approach as the IList overload. Reference equality also makes two
            // nulls equal.
            if (first == second) return true;
            if ((first == null) || (second == null)) return false;
            if (first.Count != second.Count) return false;

            // see https://stackoverflow.com/questions/50098/comparing-two-collections-for-equality-irrespective-of-the-order-of-items-in-the
            var elementCounts = new Dictionary<T, int>();
            foreach (T value in first)
            {
                if (elementCounts.ContainsKey(value))
                    elementCounts[value]++;
                else
                    elementCounts.Add(value, 1);
            }

            foreach (T value in second)
            {
                if (elementCounts.ContainsKey(value))
                    elementCounts[value]--;
                else
                    return false;
            }

            // Every count must be zero, so [a, a, b] against [a, b, b] is false.
            return elementCounts.Values.All(c => c == 0);

        }

        /// <summary> Compares two lists based on a predicate. </summary>
        /// <typeparam name="T">    Generic type parameter. </typeparam>
        /// <param name="list1">    List to act as item 1. </param>
        /// <param name="list2">    List to act as item 2. </param>
        /// <param name="predicate">    Same rules as a linq any predicate countaining item1 and item2. </param>
        /// <returns> True if equal and false if not. </returns>
        public static bool AreEqual<T>(this IList<T> list1, IList<T> list2, Func<T, T,bool> predicate)
        {
            if (list1 == null)
                throw new ArgumentNullException("list1");

            if (list2 == null)
                throw new ArgumentNullException("list2");

            if (predicate == null)
                throw new ArgumentNullException("predicate");

            // Equal length is required, but items are not paired one to one.
            if (list1.Count != list2.Count)
                return false;

            foreach (T item1 in list1)
            {
                // Each item of list1 only needs some match in list2, so several items may match
                // the same one.
                if (!list2.Any(item2 => predicate(item1, item2)))
                    return false;
            }
            return true;
        }

        /// <summary> Compares two IReadOnlyList based on a predicate. </summary>
        /// <typeparam name="T">    Generic type parameter. </typeparam>
        /// <param name="list1">    List to act as item 1. </param>
        /// <param name="list2">    List to act as item 2. </param>
        /// <param name="predicate">    Same rules as a linq any predicate countaining item1 and item2. </param>
        /// <returns> True if equal and false if not. </returns>
        public static bool AreEqual<T>(IReadOnlyList<T> list1, IReadOnlyList<T> list2, Func<T, T, bool> predicate)
        {
            if (list1 == null)
                throw new ArgumentNullException(nameof(list1));

            if (list2 == null)
                throw new ArgumentNullException(nameof(list2));

            if (predicate == null)
                throw new ArgumentNullException(nameof(predicate));

            if (list1.Count != list2.Count)
                return false;

            // Each item of list1 only needs some match anywhere in list2, and equal length is
            // checked first.
            foreach (T item1 in list1)
            {
                if (!list2.Any(item2 => predicate(item1, item2)))
                    return false;
            }
            return true;
        }
    }
}
