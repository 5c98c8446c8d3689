/*
 * Saves an input storage as a ZIP archive and loads it back, working on a single stream that the
 * provider either owns or borrows. SaveData first empties the archive through ClearStorage. It
 * then writes each entry's data under its path, and finally writes a Manifest.xml that lists every
 * path with its version and the storage metadata. LoadData reads that manifest, validates it
 * against an XSD embedded in the assembly, checks that each listed path exists, and copies the
 * listed entries into a read-only FileInputStorage. Failures on either path are rethrown as
 * StorageException with a localized message, a component and an error type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Storage.Input;

namespace MeldaZa.CoreAssets.Storage.File.Input
{
    /// <summary>
    /// Provides an implementation of <see cref="IInputStorageProvider"/> for the file system.
    /// </summary>
    public sealed class FileInputStorageProvider : IDisposable, IInputStorageProvider
    {
        // CONSTANTS /////////////////////////////////////////////////////////////////////////////

        private const string ConstManifestFileName = "Manifest.xml";
        /// <summary>
        /// This is the full manifest resource name of the XSD. GetManifestResourceStream finds the
        /// schema only if a resource has exactly this name.
        /// </summary>
        private const string ConstManifestXsdEmbeddedResourcePath = "MeldaZa.CoreAssets.Storage.File.Input._XML_Schemes.Manifest.xsd";

        // INSTANCE VARIABLES ////////////////////////////////////////////////////////////////////

        private Stream data;
        /// <summary>
        /// This stays false unless the two-argument stream constructor sets it. So the file-path
        /// and one-argument stream constructors leave the stream for Dispose to close.
        /// </summary>
        private readonly bool leaveOpen;

        // CONSTRUCTORS //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Initializes a new instance of the <see cref="FileInputStorageProvider"/> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public FileInputStorageProvider(string filePath)
        {
            filePath.IsNotNullOrEmptyOrWhiteSpace("filePath", Component.StorageFile, "{879C579B-81C8-4325-BF6C-A89A14403BF8}");

            // OpenOrCreate turns a missing file into an empty one, and FileShare.None keeps other
            // handles off the file until the stream is closed. On an empty file SaveData can build
            // a new archive in Update mode. LoadData on it gets InvalidDataException, which is
            // reported as an invalid ZIP archive.
            data = Alphaleonis.Win32.Filesystem.File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="FileInputStorageProvider"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <remarks>The instance of <see cref="System.IO.Stream" /> will be closed when this instance is disposed.</remarks>
        public FileInputStorageProvider(Stream data)
        {
            data.IsNotNull("data", Component.StorageFile, "{8057B2D6-03E6-44F5-8BCB-07273C898DD8}");

            this.data = data;
            // Rewinds so the archive is read from the start of the stream. The stream must
            // therefore be seekable, because Seek throws on streams that are not.
            this.data.Seek(0, SeekOrigin.Begin);
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="FileInputStorageProvider"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="leaveOpen">If set to <c>true</c> the instance of <see cref="System.IO.Stream" /> will not be closed when this instance is disposed, otherwise it will.</param>
        public FileInputStorageProvider(Stream data, bool leaveOpen)
        {
            data.IsNotNull("data", Component.StorageFile, "{8057B2D6-03E6-44F5-8BCB-07273C898DD8}");

            this.data = data;
            this.leaveOpen = leaveOpen;
            this.data.Seek(0, SeekOrigin.Begin);
        }


        /// <summary>
        /// Finalizes an instance of the <see cref="FileInputStorageProvider" /> class.
        /// </summary>
        ~FileInputStorageProvider()
        {
            // This passes false, and Dispose(bool) releases nothing on that path. So only an
            // explicit Dispose closes the stream.
            Dispose(false);
        }

        #region IInputStorage Members

        /// <summary>
        /// Stores input data.
        /// </summary>
        /// <param name="inputStorage">The input storage.</param>
        /// <param name="storageCallback">Action management interface.</param>
        public void SaveData(IInputStorage inputStorage, IStorageCallback storageCallback)
        {
            inputStorage.IsNotNull("inputStorage", Component.StorageFile, "{BC948C51-0171-435D-B732-7E3B1D28D6C8}");
            inputStorage.Metadata.IsNotNull("inputStorage.Metadata", Component.StorageFile, "{73C4672E-73DB-4560-869E-85D8D1497222}");

            try
            {
                // Removes every existing entry first, so entries from an earlier save, including
                // an old manifest, do not remain beside the new ones.
                ClearStorage();

                InputStorageMetadata metadata = inputStorage.Metadata;
                // The archive below uses Update mode with leaveOpen true. Disposing it at the end
                // of the block writes the ZIP into data but leaves the stream open for later
                // calls.
                InputManifest manifest = new InputManifest(metadata.Name, metadata.EncryptionMethod, metadata.ApplicationVersion, metadata.CreationTime, metadata.ModificationTime);

                // Add all entries to the archive.
                using (ZipArchive archive = new ZipArchive(data, ZipArchiveMode.Update, true))
                {
                    foreach (IStorageEntry entry in inputStorage.Entries)
                    {
                        // The version is stored as text and parsed back with new Version in
                        // LoadData. For example, version 1.2.3 is written as "1.2.3" and read back
                        // as major 1, minor 2, build 3.
                        manifest.Entries.Add(new ManifestEntry(entry.Path, entry.Version.ToString()));

                        // Each entry's path becomes its ZIP entry name. LoadData later matches
                        // these names to the manifest paths by exact, case-sensitive comparison.
                        ZipArchiveEntry vertexTableZipArchiveEntry = archive.CreateEntry(entry.Path, CompressionLevel.Optimal);
                        entry.ReadData()
                            .CopyTo(vertexTableZipArchiveEntry.Open());
                    }

                    // Add the manifest
                    ZipArchiveEntry zipArchiveEntry = archive.CreateEntry(ConstManifestFileName);
                    // The manifest is added after all data entries and lists exactly the entries
                    // written in this call.
                    XmlSerializer serializer = new XmlSerializer(typeof(InputManifest));
                    serializer.Serialize(zipArchiveEntry.Open(), manifest);
                }
            }
            catch (Exception exception)
            {
                // Any failure is wrapped as an unexpected save error, including a StorageException
                // already raised by ClearStorage.
                throw new StorageException(Strings.StringAnUnexpectedErrorOccurredWhileSavingTheDataToStorage.Dot(), "{f4f1e697-56d7-4cd8-846f-72743d69d517}", Component.StorageFile, ErrorType.Unexpected, exception);
            }
        }
        

        /// <summary>
        /// Loads input data.
        /// </summary>
        /// <param name="storageCallback">Action management interface.</param>
        /// <returns>An instance of <see cref="IInputStorage" /> containing all the loaded data.</returns>
        public IInputStorage LoadData(IStorageCallback storageCallback)
        {
            try
            {
                // This constructor opens the archive read-only. In that mode an entry can be
                // opened more than once, which lets MyReadManifest read Manifest.xml twice.
                ZipArchive archive = new ZipArchive(data);
                InputManifest manifest = MyReadManifest(archive);
                // This check runs before any entry is copied, so the First lookup below always
                // finds a match for each manifest path.
                MyValidateManifestEntries(archive, manifest);

                InputStorageMetadata metadata = new InputStorageMetadata(manifest.Name, manifest.ApplicationVersion, manifest.CreationTime, manifest.ModificationTime, manifest.EncryptionMethod);
                List<FileStorageEntry> entries = new List<FileStorageEntry>();

                // Only entries listed in the manifest are loaded. Other ZIP entries, including
                // Manifest.xml itself, are ignored.
                foreach (ManifestEntry loopEntry in manifest.Entries)
                {
                    FileStorageEntry storageEntry = new FileStorageEntry(loopEntry.Path, new Version(loopEntry.Version));
                    storageEntry.WriteData(archive.Entries.First(entry => entry.FullName.Equals(loopEntry.Path)).Open());
                    entries.Add(storageEntry);
                }

                // The two-argument constructor makes the result read-only, so CreateEntry on it
                // throws.
                return new FileInputStorage(metadata, entries);
            }
            catch (XmlException exception)
            {
                // Malformed manifest XML is reported as invalid user data rather than as an
                // unexpected error.
                throw new StorageException(Strings.StringCouldNotReadTheManifest.Dot(), "{d0e909e0-d592-4b0a-a981-8739ff52ff06}", Component.StorageFile, ErrorType.InvalidUserData, exception);
            }
            catch (ProjectManifestException exception)
            {
                // ProjectManifestException covers a missing manifest, a schema failure, a listed
                // file missing from the archive and a broken embedded XSD.
                throw new StorageException(Strings.StringCouldNotReadTheManifest.Dot(), "{26aaada8-0ec7-401f-b1db-8e11a9743213}", Component.StorageFile, ErrorType.InvalidUserData, exception);
            }
            catch (InvalidDataException exception)
            {
                // ZipArchive throws InvalidDataException when the stream is not a readable ZIP
                // archive, for instance an empty file.
                throw new StorageException(Strings.StringTheDataIsInvalid.Dot(), "{ac7c6a5a-b4b6-4d50-9087-c65e7bed659a}", Component.StorageFile, ErrorType.InvalidUserData, ErrorNumber.InvalidZipArchive, exception);
            }
            catch (Exception exception)
            {
                // This also catches the InvalidOperationException raised when the XSD resource
                // cannot be found.
                throw new StorageException(Strings.StringAnUnexpectedErrorOccurredWhileReadingTheInputData.Dot(), "{83c20107-52d2-4ddb-bb70-f90ac05ddb6f}", Component.StorageFile, ErrorType.Unexpected, exception);
            }
        }
        
        #endregion

        #region IInputStorageProvider Members

        /// <summary>
        /// Creates an input storage.
        /// </summary>
        /// <param name="inputStorageMetadata">An instance of <see cref="InputStorageMetadata"/> containing metadata about the input storage.</param>
        /// <returns>A new instance of <see cref="IInputStorage" />.</returns>
        public IInputStorage CreateStorage(InputStorageMetadata inputStorageMetadata)
        {
            inputStorageMetadata.IsNotNull("InputStorageMetadata", Component.StorageFile, "{AF4BEC89-47FD-48B1-BD58-65EC19E483F0}");

            // Returns an empty writable storage. Nothing reaches the stream until SaveData is
            // called with it.
            return new FileInputStorage(inputStorageMetadata);
        }


        /// <summary>
        /// Empty all the entries in the storage.
        /// </summary>
        public void ClearStorage()
        {
            try
            {
                // Update mode with leaveOpen true: the deletions are written into data when the
                // archive is disposed, and the stream stays open for SaveData.
                using (ZipArchive archive = new ZipArchive(data, ZipArchiveMode.Update, true))
                {
                    // ToList takes a snapshot. Delete removes entries from archive.Entries, and
                    // changing that collection inside this foreach would throw.
                    foreach (ZipArchiveEntry loopEntry in archive.Entries.ToList())
                    {
                        ZipArchiveEntry entry = archive.GetEntry(loopEntry.FullName);
                        if (entry != null)
                        {
                            entry.Delete();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new StorageException(Strings.StringAnUnexpectedErrorOccurredWhileEmptyingTheStorage.Dot(), "{2B4F4E70-56CB-4093-80FE-5A3498F918B3}", Component.StorageFile, ErrorType.Unexpected, exception);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A borrowed stream (leaveOpen true) is never disposed here.
                if (!leaveOpen)
                {
                    if (data != null)
                    {
                        data.Dispose();
                        // Clearing the field makes a second Dispose do nothing.
                        data = null;
                    }
                }
            }
        }
        #endregion

        #region HELPER METHODS ////////////////////////////////////////////////////////////////////

        private InputManifest MyReadManifest(ZipArchive archive)
        {
            // The manifest must sit at the archive root under exactly this name, compared
            // case-sensitively.
            ZipArchiveEntry manifestEntry = archive.Entries.FirstOrDefault(entry => entry.FullName == ConstManifestFileName);
            if (manifestEntry == null)
            {
                throw new ProjectManifestException(Strings.StringTheProjectManifestHasNotBeenFound.Dot(), "{25b39aad-e54e-471d-9186-d7285dfbdf50}", Component.StorageFile, ErrorType.InvalidUserData, ErrorNumber.ManifestFileMissing);
            }

            // Validation opens the entry on its own stream and runs first, so a manifest that
            // fails the schema never reaches XmlSerializer.
            MyValidateManifest(manifestEntry);

            Stream stream = manifestEntry.Open();
            XmlSerializer serializer = new XmlSerializer(typeof(InputManifest));
            try
            {
                return (InputManifest)serializer.Deserialize(stream);
            }
            finally
            {
                stream.Close();
            }
        }


        private void MyValidateManifest(ZipArchiveEntry manifestEntry)
        {
            XmlSchema xmlSchema = MyGetManifestXmlSchema();
            XmlDocument xmlDocument = MyCreateManifestXmlDocument(manifestEntry);

            XmlValidator validator = new XmlValidator();
            // The validator reports problems through ErrorMessage instead of throwing. Any
            // non-blank message counts as a failure and is appended to the localized text.
            validator.Validate(xmlSchema, xmlDocument);

            if (!string.IsNullOrWhiteSpace(validator.ErrorMessage))
            {
                throw new ProjectManifestException(Strings.StringAnErrorOccurredWhileValidatingTheManifest.Dot() + validator.ErrorMessage, "{70141abe-4744-418a-84d0-76134b8c72a7}", Component.StorageFile, ErrorType.InvalidUserData, ErrorNumber.InvalidManifestFile);
            }
        }


        private static XmlDocument MyCreateManifestXmlDocument(ZipArchiveEntry manifestEntry)
        {
            Stream stream = manifestEntry.Open();
            XmlDocument xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.Load(stream);
            }
            catch (XmlException exception)
            {
                // Malformed XML is reported with the same InvalidManifestFile number as a schema
                // failure.
                throw new ProjectManifestException(Strings.StringAnErrorOccurredWhileValidatingTheManifest.Dot(), "{d10f342a-181b-4fef-8ebe-4c3de2ca8be6}", Component.StorageFile, ErrorType.InvalidUserData, ErrorNumber.InvalidManifestFile, exception);
            }
            finally
            {
                stream.Close();
            }

            return xmlDocument;
        }


        private static void MyValidateManifestEntries(ZipArchive archive, InputManifest manifest)
        {
            foreach (ManifestEntry loopEntry in manifest.Entries)
            {
                // All returns true only when no archive entry has this path. For example, if the
                // manifest lists a.bin and b.bin and the archive holds Manifest.xml and a.bin, the
                // check passes for a.bin and throws at b.bin. A manifest with no entries always
                // passes.
                if (archive.Entries.All(entry => entry.FullName != loopEntry.Path))
                {
                    throw new ProjectManifestException(Strings.StringNotAllFilesDefinedInTheManifestHaveBeenFound.Dot(), "{829be6d9-270e-4ea2-8b4b-3d1a535d9cf8}", Component.StorageFile, ErrorType.InvalidUserData, ErrorNumber.InvalidManifestEntries);
                }
            }
        }


        private XmlSchema MyGetManifestXmlSchema()
        {
            // Load the XSD file from memory.
            Stream stream = null;
            try
            {
                // A null result means the assembly has no resource with this name, and the next
                // step turns that into an InvalidOperationException.
                stream = GetType().Assembly.GetManifestResourceStream(ConstManifestXsdEmbeddedResourcePath);
                if (stream == null)
                {
                    throw new InvalidOperationException(Strings.StringEmbeddedResourceXCouldNotHaveBeenFound.FormatText(ConstManifestXsdEmbeddedResourcePath).Dot());
                }

                // Problems in the schema itself go to MyXsdValidationErrorEventHandler, which
                // throws, so reading stops at the first one.
                return XmlSchema.Read(stream, MyXsdValidationErrorEventHandler);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// This handles errors in the embedded XSD, not in a manifest. It reports them as
        /// InvalidMethodParameter with ErrorNumber.InvalidManifestXsdSchema, and the message is
        /// appended to the localized text.
        /// </summary>
        private static void MyXsdValidationErrorEventHandler(object sender, ValidationEventArgs e)
        {
            throw new ProjectManifestException(Strings.StringAnErrorOccurredWhileReadingTheManifestXsdSchema.Dot() + e.Message, "{fe8a303f-e130-4dc1-bbfe-8c6c64f702ee}", Component.StorageFile, ErrorType.InvalidMethodParameter, ErrorNumber.InvalidManifestXsdSchema);
        }

        #endregion
    }
}
