/*
 * Turns a flat sequence whose entities point to their parent by key into a lazily built tree of
 * HierarchyNode wrappers, and flattens such trees back into one sequence. The AsHierarchy
 * overloads all start MyCreateHierarchy with no parent at depth 0. MyCreateHierarchy picks one
 * level of children, and recursion fills each node's ChildNodes. Nothing is searched until the
 * result is enumerated, and each enumeration of a ChildNodes sequence repeats its search over a
 * fresh copy of the items.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class LinqToObjectsExtensionMethods
    {
        /// <summary>
        /// Yields one node per child of parentItem, or per top-level item when parentItem is null.
        /// Each node's ChildNodes is a deferred recursive call. rootItemId applies only to the
        /// first level, because the recursion passes null.
        /// </summary>
        private static IEnumerable<HierarchyNode<TEntity>> MyCreateHierarchy<TEntity, TProperty>(IEnumerable<TEntity> allItems, TEntity parentItem, Func<TEntity, TProperty> identifierProperty, Func<TEntity, TProperty> parentIdProperty, object rootItemId, int maxDepth, int depth)
            where TEntity : class
        {
            var items = allItems.ToList();
            List<TEntity> childs;

            if (rootItemId != null)
            {
                childs = items.Where(i => identifierProperty(i).Equals(rootItemId)).ToList();
            }
            else if (parentItem == null)
            {
                // With no parent and no root id, the top level is every item whose parent key
                // equals default(TProperty), such as null for a reference key or 0 for an int key.
                childs = items.Where(i => Equals(parentIdProperty(i), default(TProperty))).ToList();
            }
            else
            {
                childs = items.Where(i => Equals(parentIdProperty(i), identifierProperty(parentItem))).ToList();
            }

            // Because && binds tighter than ||, a maxDepth of 0 means no limit. Otherwise levels
            // are counted from 1. With maxDepth 2, top-level nodes get Depth 1 and their children
            // Depth 2; in the next call depth is incremented to 3, which fails the test, so
            // nothing is yielded.
            if (childs.Any() && ++depth <= maxDepth || maxDepth == 0)
            {
                foreach (var item in childs)
                {
                    yield return new HierarchyNode<TEntity>
                    {
                        Entity = item,
                        ChildNodes = MyCreateHierarchy(items.AsEnumerable(), item, identifierProperty, parentIdProperty, null, maxDepth, depth),
                        Depth = depth,
                        Parent = parentItem
                    };
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<HierarchyNode<TEntity>> AsHierarchy<TEntity, TProperty>(this IEnumerable<TEntity> allItems, Func<TEntity, TProperty> identifierProperty, Func<TEntity, TProperty> parentIdProperty)
            where TEntity : class
        {
            return MyCreateHierarchy(allItems, null, identifierProperty, parentIdProperty, null, 0, 0);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<HierarchyNode<TEntity>> AsHierarchy<TEntity, TProperty>(this IEnumerable<TEntity> allItems, Func<TEntity, TProperty> identifierProperty, Func<TEntity, TProperty> parentIdProperty, object rootItemId)
            where TEntity : class
        {
            // Starts the tree from the items whose identifier equals rootItemId instead of from
            // the parentless items.
            return MyCreateHierarchy(allItems, null, identifierProperty, parentIdProperty, rootItemId, 0, 0);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<HierarchyNode<TEntity>> AsHierarchy<TEntity, TProperty>(this IEnumerable<TEntity> allItems, Func<TEntity, TProperty> identifierProperty, Func<TEntity, TProperty> parentIdProperty, object rootItemId, int maxDepth)
            where TEntity : class
        {
            return MyCreateHierarchy(allItems, null, identifierProperty, parentIdProperty, rootItemId, maxDepth, 0);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<HierarchyNode<TEntity>> Flatten<TEntity>(this IEnumerable<HierarchyNode<TEntity>> hierarchy)
            where TEntity : class
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            return hierarchy.Flatten(item => item.ChildNodes);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> elementsSelector)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            if (elementsSelector == null)
            {
                throw new ArgumentNullException("elementsSelector");
            }

            var immutableItems = items.ToList();
            // The top-level snapshot and the null checks run at call time, but nested levels are
            // flattened only on enumeration. Each level's descendants come before the level
            // itself: roots A (with child A1) and B yield A1, A, B.
            return immutableItems
                .SelectMany(c => elementsSelector(c).Flatten(elementsSelector))
                .Concat(immutableItems);
        }
    }
}
