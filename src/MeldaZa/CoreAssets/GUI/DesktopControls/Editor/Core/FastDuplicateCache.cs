using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Remembers values by key, ordered by the given key comparer (keys the comparer finds equal are
    /// duplicates), to find duplicates quickly.
    /// </summary>
    public sealed class FastDuplicateCache<TKey, TValue> : SortedDictionary<TKey, TValue>
    {
        public FastDuplicateCache(IComparer<TKey> comparer)
            : base(comparer)
        {
        }

        public void AddOrUpdate(TKey key, TValue value) => this[key] = value;

        public bool Contains(TKey key) => ContainsKey(key);

        public TValue GetValueOrDefault(TKey key) => TryGetValue(key, out var value) ? value : default(TValue);
    }
}
