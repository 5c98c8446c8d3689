namespace App.LoadCombinationExport
{
    /// <summary>
    /// Stores content at a path; false when it could not.
    /// </summary>
    internal interface ValueWriter
    {
        bool Write(string path, object data);
    }
}
