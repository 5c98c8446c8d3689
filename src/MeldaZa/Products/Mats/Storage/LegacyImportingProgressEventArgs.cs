/*
 * Event data for legacy import notifications: a progress stage and, at the end, either a
 * LoadResult or the error that stopped the import.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class LegacyImportingProgressEventArgs : EventArgs
    {
        public LegacyImportingProgressEventArgs(ImportProgress progress)
        {
            Progress = progress;
        }

        public LegacyImportingProgressEventArgs()
        {
        }

        public ImportProgress Progress { get; set; }

        public LoadResult LoadResult { get; set; }

        public Exception Error { get; set; }

        /// <summary>
        /// All four conditions must hold: Completed with no error and a valid LoadResult gives
        /// true, while a Failed update or a null or invalid LoadResult gives false.
        /// </summary>
        public bool IsCompletedSuccessfully =>
            Progress == ImportProgress.Completed && Error == null && LoadResult != null && LoadResult.IsValid;

        public bool ErrorOccured => Error != null;
    }
}
