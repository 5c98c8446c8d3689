using System;

namespace MeldaZa.CoreAssets.Storage.MFC.Abstract
{
    /// <summary>
    /// The MFC run-time class name that the file stores for objects of the marked class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ArchiveClassNameAttribute : Attribute
    {
        public ArchiveClassNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
