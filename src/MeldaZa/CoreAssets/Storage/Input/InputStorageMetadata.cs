/*
 * Immutable record of a stored project's name, application version, creation and modification
 * times and encryption method, all set through the constructor.
 */
using System;

namespace MeldaZa.CoreAssets.Storage.Input
{
    /// <summary>
    /// What an input storage records about the project it holds.
    /// </summary>
    public sealed class InputStorageMetadata
    {
        /// <summary>
        /// Values are kept as given and nothing is checked; the encryption method comes last here,
        /// unlike in InputManifest's constructor.
        /// </summary>
        public InputStorageMetadata(string name, string applicationVersion, DateTime creationTime, DateTime modificationTime, EncryptionMethod encryptionMethod)
        {
            Name = name;
            ApplicationVersion = applicationVersion;
            CreationTime = creationTime;
            ModificationTime = modificationTime;
            EncryptionMethod = encryptionMethod;
        }

        public string Name { get; }

        public string ApplicationVersion { get; }

        public DateTime CreationTime { get; }

        public DateTime ModificationTime { get; }

        public EncryptionMethod EncryptionMethod { get; }
    }
}
