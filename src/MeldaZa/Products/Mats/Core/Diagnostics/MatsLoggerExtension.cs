/*
 * Logger extension whose members do nothing. Process returns Continue for every entry, the three
 * report and inform methods have empty bodies, and the overwrite confirmation returns null. The
 * constructor stores the project context, the storage model converter and the changes tracker.
 * LegacyImportOptions is a fresh default instance created with the extension.
 */
using System;
using StorageContracts;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Storage.Input;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Core.Diagnostics
{
    internal sealed class MatsLoggerExtension :  IMatsLoggerExtension
    {
        private readonly IProjectContext project;
        private readonly IStorageModelConverter storageModelConverter;
        private readonly IProjectChangesTracker changesTracker;

        /// <inheritdoc />
        public LegacyModelImportOptions LegacyImportOptions { get; } = new LegacyModelImportOptions();

        public MatsLoggerExtension(IProjectContext project, IStorageModelConverter storageModelConverter, IProjectChangesTracker changesTracker)
        {
            this.project = project;
            this.storageModelConverter = storageModelConverter;
            this.changesTracker = changesTracker;
        }

        /// <inheritdoc />
        public ExtensionResult Process(LoggingLevel level, ref string? message, Exception? exception)
        {
            // Returning Continue without touching message leaves the log entry exactly as given.
            return ExtensionResult.Continue;
        }

        /// <inheritdoc />
        public void ReportUnsupportedInputProjectCreatedWithNewerMats()
        {
        }

        /// <inheritdoc />
        public void ReportUnsupportedInputFileNoDataFound()
        {
        }

        /// <inheritdoc />
        public void InformOpenInputFileWithNewerFileVersions()
        {
        }

        /// <inheritdoc />
        public OverwriteConfirmation ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(IInputStorageProvider? currentInputStorageProvider)
        {
            // Callers receive null here rather than a confirmation object.
            return null;
        }
    }
}
