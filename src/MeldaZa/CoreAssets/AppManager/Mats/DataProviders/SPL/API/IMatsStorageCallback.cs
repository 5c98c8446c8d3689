using StorageContracts;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.Input;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API
{
    /// <summary>
    /// What MatsStorageProvider and the storage facade ask of their caller
    /// while a project is read or written.
    /// </summary>
    public interface IMatsStorageCallback : IStorageCallback
    {
        /// <summary>
        /// Options for reading a legacy project from a stream.
        /// </summary>
        LegacyModelImportOptions LegacyImportOptions { get; }

        void ReportUnsupportedInputProjectCreatedWithNewerMats();

        void ReportUnsupportedInputFileNoDataFound();

        void InformOpenInputFileWithNewerFileVersions();

        /// <summary>
        /// Null declines overwriting a file that holds entries of a newer version.
        /// </summary>
        OverwriteConfirmation ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(IInputStorageProvider currentInputStorageProvider);
    }
}
