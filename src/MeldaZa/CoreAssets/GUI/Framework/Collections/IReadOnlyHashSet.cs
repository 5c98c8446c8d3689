using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.Framework.Collections
{
    /// <summary>
    /// A set that can only be read.
    /// </summary>
    public interface IReadOnlyHashSet<T> : IReadOnlyCollection<T>
    {
        bool Contains(T item);
    }
}
