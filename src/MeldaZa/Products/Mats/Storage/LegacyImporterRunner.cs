/*
 * Reads a legacy model from a stream on a background task and reports progress, completion or
 * failure through one event. RunImporter returns at once. A LegacyModelReader does the reading,
 * and its own progress notifications are forwarded. The final outcome is raised with either a
 * LoadResult or the caught exception. Every notification goes through
 * LayoutHelper.InvokeOnApplicationThread, so subscribers are not invoked directly from the worker.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DefinitionMapping;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.Facade;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class LegacyImporterRunner
    {
        private readonly Stream stream;
        private readonly LegacyModelImportOptions importOptions;
        private readonly CancellationToken cancellationToken;

        public LegacyImporterRunner(
            Stream stream,
            LegacyModelImportOptions importOptions,
            CancellationToken cancellationToken)
        {
            // The stream and options are checked here because the worker reads them later, after
            // the constructor has returned; the token is a struct and needs no check.
            this.stream = stream ?? throw new ArgumentNullException(nameof(stream));
            this.importOptions = importOptions ?? throw new ArgumentNullException(nameof(importOptions));
            this.cancellationToken = cancellationToken;
        }

        /// <summary>
        /// Raised with only Progress set for intermediate updates, then with Completed and a
        /// LoadResult on success, or with Failed and the exception.
        /// </summary>
        public event EventHandler<LegacyImportingProgressEventArgs> ImportingProgressUpdated;

        public void RunImporter()
        {
            // The task is neither returned nor awaited, so callers learn the outcome only from
            // ImportingProgressUpdated.
            Task.Run(() =>
            {
                try
                {
                    var provider = new LegacyModelReader(cancellationToken);
                    // Subscribing before Read lets reader progress flow out while reading runs;
                    // the handler is removed only after a read that did not throw.
                    provider.ImportProgressUpdated += LegacyStorageProvider_ImportProgressUpdated;
                    var sm = provider.Read(stream, importOptions);
                    provider.ImportProgressUpdated -= LegacyStorageProvider_ImportProgressUpdated;

                    var loadResult = new LoadResult(sm.MainStorageModel, true);

                    RaiseImportingProgressUpdated(ImportProgress.Completed, loadResult);
                }
                catch (Exception ex)
                {
                    // Any exception from reading or from building the result is reported here as
                    // Failed, with a null LoadResult.
                    RaiseImportingProgressUpdated(ImportProgress.Failed, null, ex);
                }
            });
        }

        private void RaiseImportingProgressUpdated(ImportProgress importProgress, LoadResult loadResult = null,
            Exception error = null)
        {
            // The args are built on the worker thread and only the invocation is handed to the
            // helper, so subscribers receive this same instance.
            var importingProgress = new LegacyImportingProgressEventArgs
            {
                Progress = importProgress,
                LoadResult = loadResult,
                Error = error
            };
            LayoutHelper.InvokeOnApplicationThread(() =>
            {
                ImportingProgressUpdated?.Invoke(this, importingProgress);
            });
        }

        /// <summary>
        /// Forwards reader progress as a bare Progress value; LoadResult and Error stay null for
        /// these updates.
        /// </summary>
        private void LegacyStorageProvider_ImportProgressUpdated(object sender, ImportProgressEventArgs e)
        {
            RaiseImportingProgressUpdated(e.Progress);
        }
    }
}
