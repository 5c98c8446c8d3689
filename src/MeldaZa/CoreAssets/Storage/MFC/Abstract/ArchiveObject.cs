using System;

namespace MeldaZa.CoreAssets.Storage.MFC.Abstract
{
    /// <summary>
    /// An object read from an MFC archive. The base reads nothing, as CObject::Serialize writes
    /// nothing; derived classes read their fields in the order they were written.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class ArchiveObject : IArchiveObject
    {
        public virtual void Deserialize(Archive archive)
        {
        }
    }
}
