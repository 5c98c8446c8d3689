/*
 * Extension helpers for lists and collections: binary searches driven by a caller-supplied sign
 * function, bulk adds and removals, in-place removal of adjacent duplicates, wrap-around index
 * stepping and small edits at the ends of a list. Most methods first validate their arguments,
 * either through ValidationHelper with a component and a fixed identifier or by throwing
 * ArgumentNullException. BinarySearchForGreatestSmallerOrEqualItem builds an index-aware comparer
 * for the second search overload. The set and collection RemoveFastExt overloads hand off to the
 * predicate overload, which relies on the LinkedList RemoveAll defined here.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;
    using ArgumentNullException = System.ArgumentNullException;

    public static class ListExtensions
    {
        /// <summary>
        /// Expects a list ordered consistently with comparer, which returns the sign of an element
        /// relative to the target: negative moves the search right, positive moves it left and zero
        /// is a match. Returns the matching index, or, as List.BinarySearch does, the bitwise
        /// complement of the insertion point when there is no match.
        /// </summary>
        public static int BinarySearchForMatch<T>(this IList<T> list, Func<T, int> comparer)
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{C81C0253-A62B-4E78-941B-73BFECA07677}");
            ValidationHelper.IsNotNull(comparer, nameof(comparer), Component.Infrastructure, "{EE3362EF-F8FE-40C8-97A8-AE828659F96B}");

            var leftToken = 0;
            var rightToken = list.Count - 1;
            while (leftToken <= rightToken)
            {
                var middle = (leftToken + rightToken) / 2;
                var compared = comparer(list[middle]);
                if (compared == 0)
                {
                    return middle;
                }
                else if (compared < 0)
                {
                    leftToken = middle + 1;
                }
                else
                {
                    rightToken = middle - 1;
                }
            }

            // Example: searching [1, 3, 5] for 4 checks 3, so left becomes 2, then checks 5, so
            // right becomes 1, and returns ~2, which is -3. An empty list returns ~0, which is -1.
            return ~leftToken;
        }

        /// <summary>
        /// Same search, but the comparer also receives the index so it can inspect neighbouring
        /// elements. This overload is not an extension method.
        /// </summary>
        public static int BinarySearchForMatch<T>(IList<T> list, Func<T, int, int> comparer)
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{650B158E-463E-4F85-AEEC-3F30F612B5E7}");
            ValidationHelper.IsNotNull(comparer, nameof(comparer), Component.Infrastructure, "{9F1244A7-2E59-4FC2-AFB7-BD6913747924}");

            var leftToken = 0;
            var rightToken = list.Count - 1;
            while (leftToken <= rightToken)
            {
                var middle = (leftToken + rightToken) / 2;
                var compared = comparer(list[middle], middle);
                if (compared == 0)
                {
                    return middle;
                }
                else if (compared < 0)
                {
                    leftToken = middle + 1;
                }
                else
                {
                    rightToken = middle - 1;
                }
            }

            return ~leftToken;
        }

        /// <summary>
        /// Returns the index of the last element not greater than searched in an ascending list, or
        /// -1 when every element is greater or the list is empty.
        /// </summary>
        public static int BinarySearchForGreatestSmallerOrEqualItem<T>(this IList<T> list, T searched) where T : IComparable<T>
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{180C001B-9EB2-47A5-B188-F4E0E533CBAD}");

            var maxIndex = list.Count - 1;
            // Reports a match only at the boundary: an element that is <= searched and is either
            // last or followed by one > searched. Earlier small elements return -1 and greater
            // ones return 1. For example, in [10, 20, 20, 30] with searched 20, index 1 is
            // followed by 20 and moves right, then index 2 matches, so the last equal item wins.
            Func<T, int, int> comparer = (item, index) =>
                {
                    if (item.CompareTo(searched) <= 0)
                    {
                        if (index < maxIndex)
                        {
                            if (list[index + 1].CompareTo(searched) > 0)
                            {
                                return 0;
                            }
                        }
                        else if (index == maxIndex)
                        {
                            return 0;
                        }

                        return -1;
                    }

                    return 1;
                };

            // When nothing matches, left never moves from 0, so the result is ~0, which is -1; for
            // example, [10, 20, 30] with searched 5.
            return BinarySearchForMatch(list, comparer);
        }

        /// <summary>
        /// A null params array adds nothing. A List&lt;T&gt; uses its own AddRange; any other list
        /// gets one Add per item, in order.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, params T[] items)
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{EF4B831A-5A82-4100-A715-04B822146493}");

            if (items != null)
            {
                if (list is List<T> genericList)
                {
                    genericList.AddRange(items);
                }
                else
                {
                    foreach (var item in items)
                    {
                        list.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Appends each collection's items in array order. A List&lt;T&gt; takes each collection
        /// through List.AddRange; any other list receives one Add per item.
        /// </summary>
        public static void AddRange<T>(this IList<T> list, params ICollection<T>[] items)
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{C10BC0C6-48C7-449D-A1DF-5EAEB54E8A8B}");

            if (list is List<T> genericList)
            {
                items.ForEachItem(genericList.AddRange);
            }
            else if (list != null)
            {
                items.SelectMany(item => item).ForEachItem(list.Add);
            }
        }

        /// <summary>
        /// IList.Remove takes out at most one occurrence per call, so an item listed twice removes
        /// two occurrences, and absent items are ignored.
        /// </summary>
        public static void Remove<T>(this IList<T> list, IEnumerable<T> items)
        {
            ValidationHelper.IsNotNull(items, nameof(items), Component.Infrastructure, "{788A47DE-37D1-471B-AEEB-2FF09F6C63E6}");
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{4D36AE92-E447-4520-9169-BB5D86D547BF}");

            foreach (var item in items)
            {
                list.Remove(item);
            }
        }

        /// <summary>
        /// Returns the stored point so the caller can keep using the same instance.
        /// </summary>
        public static Point3D Add(this IList<Point3D> points, double coordinateX, double coordinateY, double coordinateZ)
        {
            ValidationHelper.IsNotNull(points, nameof(points), Component.Infrastructure, "{DDB3F886-E184-4672-B654-F418A74E2BB6}");

            var point = new Point3D(coordinateX, coordinateY, coordinateZ);
            points.Add(point);
            return point;
        }

        /// <summary>Grows the list's capacity to at least <paramref name="capacity"/>.</summary>
        public static void EnsureCapacity<T>(this List<T> list, int capacity)
        {
            if (list.Capacity < capacity)
            {
                list.Capacity = capacity;
            }
        }

        /// <summary>
        /// Valid indexes run from 0 to Count - 1, so an empty collection accepts none, and a bad
        /// index returns false instead of throwing.
        /// </summary>
        public static bool IsInRange<T>(this ICollection<T> collection, int index)
        {
            ValidationHelper.IsNotNull(collection, nameof(collection), Component.Infrastructure, "{CE23346D-B9FE-4447-A9D0-C137AEAB394D}");

            return index >= 0 && index < collection.Count;
        }

        /// <summary>
        /// Same test for IList&lt;T&gt; receivers, for which this overload is chosen over the
        /// ICollection&lt;T&gt; one.
        /// </summary>
        public static bool IsInRange<T>(this IList<T> collection, int index)
        {
            ValidationHelper.IsNotNull(collection, nameof(collection), Component.Infrastructure, "{CE23346D-B9FE-4447-A9D0-C137AEAB394D}");

            return index >= 0 && index < collection.Count;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static void RemoveAdjacentDuplicates<TItem>(this List<TItem> list, Comparison<TItem> comparison)
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{7DC96DB5-4C23-4060-9A79-078735A1F318}");
            ValidationHelper.IsNotNull(comparison, nameof(comparison), Component.Infrastructure, "{A49DBD7A-E270-487C-B92B-6061D89A24A0}");

            int current = 0;
            for (int i = 0; i < list.Count; i++)
            {
                // The i == 0 test short-circuits, so the first element is always kept and list[-1]
                // is never read.
                if (i == 0 || comparison(list[current - 1], list[i]) != 0)
                {
                    list[current++] = list[i];
                }
            }

            // Cuts off the tail left behind by the compaction; for an empty list this removes
            // nothing.
            list.RemoveRange(current, list.Count - current);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static void RemoveAdjacentDuplicates<TItem>(this List<TItem> list, Func<TItem, TItem, bool> comparison)
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{7DC96DB5-4C23-4060-9A79-078735A1F318}");
            ValidationHelper.IsNotNull(comparison, nameof(comparison), Component.Infrastructure, "{A49DBD7A-E270-487C-B92B-6061D89A24A0}");

            int current = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0 || !comparison(list[current - 1], list[i]))
                {
                    list[current++] = list[i];
                }
            }

            list.RemoveRange(current, list.Count - current);
        }

        /// <summary>
        /// Same compaction, using the element's own CompareTo; a result of 0 marks a duplicate.
        /// </summary>
        public static void RemoveAdjacentDuplicates<TItem>(this List<TItem> list)
            where TItem : IComparable<TItem>
        {
            ValidationHelper.IsNotNull(list, nameof(list), Component.Infrastructure, "{7DC96DB5-4C23-4060-9A79-078735A1F318}");

            int current = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0 || list[current - 1].CompareTo(list[i]) != 0)
                {
                    list[current++] = list[i];
                }
            }

            list.RemoveRange(current, list.Count - current);
        }

        /// <summary>
        /// Runs action from start to the end; a start at or past Count does nothing.
        /// </summary>
        public static void ForEach<T>(this IList<T> items, int start, Action<T> action)
        {
            for (int i = start; i < items.Count; i++)
            {
                action(items[i]);
            }
        }

        /// <summary>
        /// Unlike Any, this keeps calling func after a true result, so every call's side effects
        /// happen. Returns whether any call returned true, and false for an empty sequence.
        /// </summary>
        public static bool RunAll<T>(this IEnumerable<T> items, Func<T, bool> func)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            var result = false;
            foreach (var item in items)
            {
                var partialResult = func(item);
                result |= partialResult;
            }

            return result;
        }

        public static void RemoveLast<T>(this IList<T> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (items.Count > 0)
            {
                items.RemoveAt(items.Count - 1);
            }
        }

        /// <summary>
        /// Removes every occurrence of each given item. A HashSet with the default equality
        /// comparer makes each lookup constant time.
        /// </summary>
        public static void RemoveFast<T, TItem>(this IList<T> nodes, ICollection<TItem> items)
            where TItem : T
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (items.Count <= 0)
            {
                return;
            }

            var selectedSet = new HashSet<T>();
            foreach (var item in items)
            {
                selectedSet.Add(item);
            }

            // Remove straight away - do not recreate the entire list individually
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                // Walking from the end means RemoveAt only shifts elements that were already
                // checked, so no index is skipped.
                if (selectedSet.Contains(nodes[i]))
                {
                    nodes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Same removal, but lookups go through the given set's own Contains and therefore follow
        /// its equality rules.
        /// </summary>
        public static void RemoveFast<T>(this IList<T> nodes, ISet<T> items)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (items.Count <= 0)
            {
                return;
            }

            // Remove straight away - do not recreate the entire list individually
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                if (items.Contains(nodes[i]))
                {
                    nodes.RemoveAt(i);
                }
            }
        }

        public static void RemoveFastExt<T>(this List<T> nodes, ISet<T> items)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // An empty set reaches the predicate overload, matches nothing and leaves the list
            // unchanged.
            nodes.RemoveFastExt(items.Contains);
        }

        public static void RemoveFastExt<T, TItem>(this List<T> nodes, ICollection<TItem> items)
            where TItem : T
        {
            if (nodes == null)
            {
                throw new ArgumentNullException("nodes");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (items.Count <= 0)
            {
                return;
            }

            var selectedSet = new HashSet<T>();
            foreach (var item in items)
            {
                selectedSet.Add(item);
            }

            nodes.RemoveFastExt(item => selectedSet.Contains(item));
        }

        /// <summary>
        /// Removes matches while keeping the order of the rest: the items are copied into a
        /// LinkedList, matches are unlinked there, and the list is rebuilt from the survivors.
        /// </summary>
        public static void RemoveFastExt<T>(this List<T> items, Predicate<T> predicate)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            if (items.Count <= 0)
            {
                return;
            }

            var tempList = new LinkedList<T>(items);
            tempList.RemoveAll(predicate);

            // Equal counts mean nothing matched, so the list is left untouched.
            if (tempList.Count != items.Count)
            {
                items.Clear();
                items.AddRange(tempList);
            }
        }

        /// <summary>
        /// Unlinks every node whose value satisfies match and returns how many were removed.
        /// </summary>
        public static int RemoveAll<T>(this LinkedList<T> list, Predicate<T> match)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (match == null)
            {
                throw new ArgumentNullException("match");
            }

            int removedCount = 0;
            var node = list.First;
            while (node != null)
            {
                // Next is read before the removal because a removed node is detached and its Next
                // no longer leads into the list.
                var next = node.Next;
                if (match(node.Value))
                {
                    list.Remove(node);
                    ++removedCount;
                }
                node = next;
            }
            return removedCount;
        }

        /// <summary>Dangerous method as it uses the fact that we just want to see if something has been removed from the list.</summary>    
        public static bool RemoveFast<T>(this IList<T> items, Predicate<T> predicate)
        {
            if (items == null)
            {
                throw new System.ArgumentNullException("items");
            }
            if (predicate == null)
            {
                throw new System.ArgumentNullException("predicate");
            }

            // Walks backwards so removals don't shift unvisited indexes. Every match is removed,
            // and result stays true after the first removal.
            bool result = false;
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (predicate(items[i]))
                {
                    items.RemoveAt(i);
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Compares the sequences as sets, ignoring order and repeat counts; a null sequence counts
        /// as empty. For example, [1, 1, 2] and [2, 1] are equal, and so are two nulls.
        /// </summary>
        public static bool HasEqualItems<T>(this IEnumerable<T> items1, IEnumerable<T> items2)
        {
            var firstList = items1 ?? new T[0];
            var firstSet = new HashSet<T>(firstList);

            var secondList = items2 ?? new T[0];
            var secondSet = new HashSet<T>(secondList);

            return firstSet.SetEquals(secondSet);
        }

        /// <summary>
        /// Wraps forward: on a four-item list, index 3 gives 0. Only the exact last index wraps;
        /// any other value just gets 1 added.
        /// </summary>
        public static int NextIndex(this IList list, int index)
        {
            if (index == list.Count - 1)
            {
                return 0;
            }

            return index + 1;
        }

        /// <summary>
        /// Wraps backward: index 0 gives 3 on a four-item list and -1 on an empty one.
        /// </summary>
        public static int PreviousIndex(this IList list, int index)
        {
            if (index == 0)
            {
                return list.Count - 1;
            }

            return index - 1;
        }

        public static int NextIndex<T>(this IList<T> list, int index)
        {
            if (index == list.Count - 1)
            {
                return 0;
            }

            return index + 1;
        }

        public static int PreviousIndex<T>(this IList<T> list, int index)
        {
            if (index == 0)
            {
                return list.Count - 1;
            }

            return index - 1;
        }

        /// <summary>
        /// Returns a new list rotated left, leaving the input as it was: [a, b, c, d] with offset 1
        /// gives [b, c, d, a]. An offset of 0, a negative offset or one of at least Count gives a
        /// copy in the same order.
        /// </summary>
        public static IList<T> Rotate<T>(this IList<T> list, int offset)
        {
            return list.Skip(offset).Concat(list.Take(offset)).ToList();
        }

        /// <summary>
        /// Matches with object.Equals, so null items can also be found and replaced. With
        /// replaceAllOccurences false, only the first match changes.
        /// </summary>
        public static void Replace<T>(this IList<T> list, T oldItem, T newItem, bool replaceAllOccurences = true)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            var itemsCount = list.Count;
            for (var i = 0; i < itemsCount; i++)
            {
                if (Equals(list[i], oldItem))
                {
                    list[i] = newItem;

                    if (!replaceAllOccurences)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the list it was given and returns that same list: [a, b, c] becomes [b], and a
        /// one- or two-item list becomes empty. The second Count check keeps a one-item list from
        /// calling RemoveAt(-1).
        /// </summary>
        public static IList<T> TryRemoveFirstAndLastItem<T>(this IList<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            if (list.Count > 0)
            {
                list.RemoveAt(0);
            }

            if (list.Count > 0)
            {
                list.RemoveAt(list.Count - 1);
            }

            return list;
        }
    }
}
