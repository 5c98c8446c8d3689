using System.IO;

namespace MeldaZa.CoreAssets.Storage.File.Input
{
    /// <summary>
    /// One file of a project archive, held in memory: WriteData copies a stream in and ReadData
    /// gives a new stream over the copy.
    /// </summary>
    internal sealed class FileStorageEntry : IStorageEntry
    {
        private byte[] data = new byte[0];

        public FileStorageEntry(string path, System.Version version)
        {
            Path = path;
            Version = version;
        }

        public string Path { get; }

        public System.Version Version { get; }

        public Stream ReadData()
        {
            return new MemoryStream(data, false);
        }

        public void WriteData(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                data = copy.ToArray();
            }
        }
    }
}
