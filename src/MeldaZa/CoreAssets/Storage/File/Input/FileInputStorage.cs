/*
 * Keeps an input storage's metadata and entries in memory, in one of two modes fixed by the
 * constructor. A storage built from metadata alone starts empty and writable, so callers add
 * entries through CreateEntry before saving it. A storage built from metadata plus entries is
 * read-only, and FileInputStorageProvider.LoadData returns this kind. CanRead and CanWrite are set
 * once and not changed afterwards.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Storage.Input;

namespace MeldaZa.CoreAssets.Storage.File.Input
{
    internal sealed class FileInputStorage : IInputStorage
    {
        private readonly List<IStorageEntry> entries;

        /// <summary>
        /// Write mode: CanWrite is true, CanRead is false and the list starts empty.
        /// FileInputStorageProvider.CreateStorage uses this constructor.
        /// </summary>
        public FileInputStorage(InputStorageMetadata inputStorageMetadata)
        {
            inputStorageMetadata.IsNotNull("InputStorageMetadata", Infrastructure.Exceptions.Component.StorageFile, "{DB9EABB9-A8ED-4649-9E76-FECA20C4FCA3}");

            CanWrite = true;
            CanRead = false;
            entries = new List<IStorageEntry>();
            Metadata = inputStorageMetadata;
        }

        public FileInputStorage(InputStorageMetadata inputStorageMetadata, IEnumerable<IStorageEntry> entries)
        {
            inputStorageMetadata.IsNotNull("InputStorageMetadata", Infrastructure.Exceptions.Component.StorageFile, "{CF4E11E0-77B4-4459-85DF-1BB91AD774BA}");
            entries.IsNotNull("entries", Infrastructure.Exceptions.Component.StorageFile, "{9ED4A527-4BE0-4747-A4C1-9B55D39A8DCE}");

            CanWrite = false;
            CanRead = true;
            // Copies the entries into a new list, so the storage keeps its own set even if the
            // caller's sequence changes later.
            this.entries = new List<IStorageEntry>(entries);
            Metadata = inputStorageMetadata;
        }

        #region IInputStorage Members

        public InputStorageMetadata Metadata { get; set; }

        public IEnumerable<IStorageEntry> Entries => entries;

        public bool CanRead { get; private set; }

        public bool CanWrite { get; private set; }

        #endregion

        public IStorageEntry CreateEntry(string path, System.Version version)
        {
            path.IsNotNullOrEmptyOrWhiteSpace("path", Infrastructure.Exceptions.Component.StorageFile, "{3A80C754-37A7-4A0F-80F8-74CE29EC4297}");
            version.IsNotNull("version", Infrastructure.Exceptions.Component.StorageFile, "{FB47DD5F-EBEE-4B3C-B5A0-28017FE1C39F}");

            // Only storages made by the metadata-only constructor pass this check, so a loaded
            // storage always throws here.
            if (!CanWrite)
            {
                throw new System.InvalidOperationException(Strings.StringAnAttemptWasMadeToCreateANewEntryInTheReadOnlyStorageModel.Dot());
            }

            FileStorageEntry fileStorageEntry = new FileStorageEntry(path, version);
            // Entries are kept in creation order, which is the order SaveData writes them into the
            // archive.
            entries.Add(fileStorageEntry);
            return fileStorageEntry;
        }
    }
}
