namespace App.LoadCombinationExport
{
    /// <summary>
    /// Reads the whole content stored at a path.
    /// </summary>
    internal interface ValueReader
    {
        object Read(string path);
    }
}
