using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// Remembers values by key (with the given key comparer) to find duplicates quickly.
    /// </summary>
    public sealed class FastDuplicateCache<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public FastDuplicateCache(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
        }

        public void AddOrUpdate(TKey key, TValue value) => this[key] = value;

        public bool Contains(TKey key) => ContainsKey(key);

        public TValue GetValueOrDefault(TKey key) => TryGetValue(key, out var value) ? value : default(TValue);
    }
}
