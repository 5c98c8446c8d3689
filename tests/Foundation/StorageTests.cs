/*
 * Round-trips a project archive through FileInputStorageProvider on an in-memory stream, then
 * checks that a zip lacking a manifest is refused. Both tests reuse one stream: a first writer
 * fills it and the provider reads it back.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.File.Input;
using MeldaZa.CoreAssets.Storage.Input;
using Xunit;

namespace Program.Tests.Foundation
{
    public class StorageTests
    {
        [Fact]
        public void AnArchiveIsWrittenAndReadBack()
        {
            // Both providers are given the same stream, so the second one reads exactly what the
            // first saved.
            var stream = new MemoryStream();
            var created = new DateTime(2020, 1, 2, 3, 4, 5);
            using (var provider = new FileInputStorageProvider(stream, true))
            {
                var storage = provider.CreateStorage(new InputStorageMetadata("Mat", "1.2.3", created, created, EncryptionMethod.None));
                // Writes one entry carrying its own version and a small JSON payload; both come
                // back unchanged below.
                storage.CreateEntry("Model/Model.json", new Version(1, 0, 0)).WriteData(new MemoryStream(Encoding.UTF8.GetBytes("{\"slabs\":1}")));
                provider.SaveData(storage, null);
            }

            using (var provider = new FileInputStorageProvider(stream, true))
            {
                var loaded = provider.LoadData(null);
                var entry = loaded.Entries.Single();

                Assert.Equal("Mat", loaded.Metadata.Name);
                Assert.Equal(created, loaded.Metadata.CreationTime);
                Assert.Equal(new Version(1, 0, 0), entry.Version);
                Assert.Equal("{\"slabs\":1}", new StreamReader(entry.ReadData()).ReadToEnd());
                // A storage returned by LoadData reports that it cannot be written.
                Assert.False(loaded.CanWrite);
            }
        }

        [Fact]
        public void AnArchiveWithoutManifestIsRefused()
        {
            var stream = new MemoryStream();
            // Passing leaveOpen true lets disposing the ZipArchive flush the zip into the stream
            // without closing the stream the provider reads next.
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                zip.CreateEntry("Model/Model.json");
            }

            using (var provider = new FileInputStorageProvider(stream, true))
            {
                // The manifest failure arrives wrapped: LoadData throws StorageException, with
                // ProjectManifestException as its inner exception.
                var exception = Assert.Throws<StorageException>(() => provider.LoadData(null));
                Assert.IsType<ProjectManifestException>(exception.InnerException);
            }
        }
    }
}
