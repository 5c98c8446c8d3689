using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MeldaZa.CoreAssets.Storage.File.Input
{
    /// <summary>
    /// The Manifest.xml of a project archive: the project's metadata and the path and version of
    /// each entry. Written and read with XmlSerializer and checked against Manifest.xsd.
    /// </summary>
    [XmlRoot("Manifest")]
    public sealed class InputManifest
    {
        public InputManifest()
        {
            Entries = new List<ManifestEntry>();
        }

        public InputManifest(string name, EncryptionMethod encryptionMethod, string applicationVersion, DateTime creationTime, DateTime modificationTime)
            : this()
        {
            Name = name;
            EncryptionMethod = encryptionMethod;
            ApplicationVersion = applicationVersion;
            CreationTime = creationTime;
            ModificationTime = modificationTime;
        }

        public string Name { get; set; }

        public EncryptionMethod EncryptionMethod { get; set; }

        public string ApplicationVersion { get; set; }

        public DateTime CreationTime { get; set; }

        public DateTime ModificationTime { get; set; }

        [XmlArray("Entries")]
        [XmlArrayItem("Entry")]
        public List<ManifestEntry> Entries { get; set; }
    }
}
