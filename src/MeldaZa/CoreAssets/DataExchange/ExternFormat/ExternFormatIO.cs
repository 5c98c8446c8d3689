namespace MeldaZa.CoreAssets.DataExchange.ExternFormat
{
    /// <summary>
    /// Told of problems met while reading a file.
    /// </summary>
    public interface IExternFormatReaderCallback
    {
        void LogWarning(string message);
    }

    /// <summary>
    /// Reads an extern-format file into its entity model.
    /// </summary>
    public interface IExternFormatReader
    {
        IExternFormatMainModel Read(IExternFormatReaderCallback callback);

        bool IsFileVersionSupported();

        string GetSupportedVersions();

        string GetFileVersion();
    }

    /// <summary>
    /// Writes an entity model to an extern-format file; null when nothing was written.
    /// </summary>
    public interface IExternFormatWriter
    {
        bool? Write(IExternFormatMainModel model);
    }
}
