namespace MeldaZa.CoreAssets.Storage.File.Input
{
    /// <summary>
    /// One file of a project archive as the manifest lists it.
    /// </summary>
    public sealed class ManifestEntry
    {
        public ManifestEntry()
        {
        }

        public ManifestEntry(string path, string version)
        {
            Path = path;
            Version = version;
        }

        public string Path { get; set; }

        public string Version { get; set; }
    }
}
