using System;
using System.Collections.ObjectModel;

namespace MeldaZa.CoreAssets.Storage.MFC.Abstract
{
    /// <summary>
    /// An MFC CObArray: an element count and then each element as an object with its class.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ArchiveObjectArray<T> : Collection<T>, IArchiveObject
        where T : IArchiveObject, new()
    {
        public virtual void Deserialize(Archive archive)
        {
            var count = archive.ReadCount();
            for (var index = 0; index < count; index++)
            {
                var item = new T();
                archive.ReadObject(item);
                Add(item);
            }
        }
    }
}
