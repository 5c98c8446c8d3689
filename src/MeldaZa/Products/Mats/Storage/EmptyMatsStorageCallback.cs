/*
 * Implements the storage callbacks with no behavior: every report is ignored, the overwrite
 * confirmation returns null, and legacy import uses a default options object. The default project
 * provider passes it when loading a template, so that load asks the user nothing.
 */
using StorageContracts;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.Input;

namespace MeldaZa.Products.Mats.Storage
{
    public sealed class EmptyMatsStorageCallback : IMatsStorageCallback, IStorageCallback
    {
        public void ReportUnsupportedInputProjectCreatedWithNewerMats()
        {
        }

        public void ReportUnsupportedInputFileNoDataFound()
        {
        }

        public void InformOpenInputFileWithNewerFileVersions()
        {
        }

        public OverwriteConfirmation ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(IInputStorageProvider currentInputStorageProvider)
        {
            return null;
        }

        public LegacyModelImportOptions LegacyImportOptions { get; } = new LegacyModelImportOptions();
    }
}
