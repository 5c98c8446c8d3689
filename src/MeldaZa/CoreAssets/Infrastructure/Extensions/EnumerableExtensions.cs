using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Applies OrderBy method from LINQ and returns first item from ordered set. Useful for code readability.
        /// </summary>
        /// <example>
        /// <code source="Infrastructure.CS/Extensions/EnumerationExtensionsExample.cs" region="ExampleGirderWeldingOptions" />
        /// </example>
        public static TItem MinBy<TItem, TValue>(this IEnumerable<TItem> items, Func<TItem, TValue> selector)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (selector == null)
            {
                throw new ArgumentNullException("selector");
            }
            // OrderBy is a stable sort, so on ties the earliest item wins. An empty sequence gives
            // default(TItem) rather than throwing. The whole sequence is sorted on every call.
            return items.OrderBy(selector).FirstOrDefault();
        }

        /// <summary>
        /// Applies OrderByDescending method from LINQ and returns first item from ordered set. Useful for code readability.
        /// </summary>
        public static TItem MaxBy<TItem, TValue>(this IEnumerable<TItem> items, Func<TItem, TValue> selector)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (selector == null)
            {
                throw new ArgumentNullException("selector");
            }
            // OrderByDescending is stable too, so ties also return the earliest item. An empty
            // sequence gives default(TItem).
            return items.OrderByDescending(selector).FirstOrDefault();
        }

        /// <summary>
        /// Projects each item in the collection using the specified selector. If only one value exists, the value is returned otherwise the default value of <typeparamref name="T"/> is returned.
        /// </summary>
        /// <typeparam name="T">The type of the items to project from the collection.</typeparam>
        /// <typeparam name="TItem">The type of the items within the collection.</typeparam>
        /// <param name="items">The collection.</param>
        /// <param name="valueSelector">The value selector.</param>
        /// <returns>The unique value, the default value of <typeparamref name="T"/>.</returns>
        public static T GetSingleUniqueValueOrDefault<T, TItem>(this IEnumerable<TItem> items, Func<TItem, T> valueSelector)
        {
            if (valueSelector == null)
            {
                throw new ArgumentNullException("valueSelector");
            }

            // Unlike a null selector, a null collection is not an error and yields default(T).
            if (items == null)
            {
                return default(T);
            }

            bool hasAny = false;
            T result = default(T);
            foreach (var item in items)
            {
                var value = valueSelector.Invoke(item);
                // The first value becomes the candidate. Any later value that differs by
                // object.Equals stops the scan with default, e.g. ints 2, 2, 3 give 0.
                if (hasAny && !Equals(result, value))
                {
                    return default(T);
                }

                hasAny = true;
                result = value;
            }

            // An empty sequence also ends here with default(T), so "no items" and "a single
            // default value" look the same to callers.
            return result;
        }

        /// <summary>
        /// Returns a value indicating whether the specified source is <c>null</c> or contains no elements.
        /// </summary>
        /// <typeparam name="T">The type of the elements of <paramref name="enumerable"/>.</typeparam>
        /// <param name="enumerable">The <see cref="IEnumerable{T}"/> to check for emptyness.</param>
        /// <returns>True if the <paramref name="enumerable"/> is null or empty; otherwise, false.</returns>
        /// <example>
        /// <code source="Infrastructure.CS/Extensions/EnumerationExtensionsExample.cs" region="ExampleIsNullOrEmpty" />
        /// </example>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            // Any() only needs the first element, so a lazy sequence is not fully enumerated here.
            return enumerable == null || !enumerable.Any();
        }
    }
}
