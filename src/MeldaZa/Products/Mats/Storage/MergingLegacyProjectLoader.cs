/*
 * Runs an interactive import of a legacy project, driven by the import window and a message bus.
 * Load subscribes to the bus, shows the window, unsubscribes once Show returns, and hands back the
 * result a successful import stored, or null. While subscribed, an import request rewinds the
 * shared stream and starts a LegacyImporterRunner with a new cancellation source, and a cancel
 * request cancels that source. The runner's progress events become localized messages published
 * back on the bus.
 */
using System;
using System.IO;
using System.Threading;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.API;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class MergingLegacyProjectLoader : IDisposable, IProjectLoader
    {
        public MergingLegacyProjectLoader(IStorageFacade storageFacade, IMatsStorageCallback matsStorageCallback,
            Stream stream, IMessageBus messageBus,
            ILegacyImportWindowViewModel legacyImportWindow)
        {
            this.storageFacade = storageFacade ?? throw new ArgumentNullException(nameof(storageFacade));
            this.matsStorageCallback = matsStorageCallback ?? throw new ArgumentNullException(nameof(matsStorageCallback));
            this.stream = stream ?? throw new ArgumentNullException(nameof(stream));
            this.messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));
            this.legacyImportWindow = legacyImportWindow ?? throw new ArgumentNullException(nameof(legacyImportWindow));
        }

        public bool TreatAsNewProject => true;

        private LoadResult LoadResult { get; set; }

        /// <summary>
        /// Clearing the result first means that a cancelled, failed or never-started import yields
        /// null, even if an earlier call on this instance succeeded.
        /// </summary>
        public LoadResult Load()
        {
            LoadResult = null;
            AttachListeners();
            legacyImportWindow.Show();
            // Listeners are removed after Show returns, so bus requests that arrive later are
            // ignored by this loader.
            DetachListeners();
            return LoadResult;
        }

        /// <summary>
        /// Releases only the stream. It stays open across imports within a Load, since each import
        /// rewinds it.
        /// </summary>
        public void Dispose()
        {
            stream.Dispose();
        }

        /// <summary>
        /// Each request creates a new cancellation source, so a cancel applies to the most recent
        /// import. Rewinding lets a second request, for example after a cancel or an error, read
        /// the file from the start instead of from where the last run stopped.
        /// </summary>
        private void StartProcessing(Stream stream, LegacyModelImportOptions importOptions)
        {
            cts = new CancellationTokenSource();
            stream.SeekToBegin();
            var importerRunner = new LegacyImporterRunner(stream, importOptions, cts.Token);
            importerRunner.ImportingProgressUpdated += LegacyImporterRunner_ImportingProgressUpdated;
            importerRunner.RunImporter();
        }

        /// <summary>
        /// Detaching first keeps handlers from being attached twice; removing a handler that is not
        /// attached has no effect in C#.
        /// </summary>
        private void AttachListeners()
        {
            DetachListeners();
            messageBus.LegacyImportRequested += MessageBus_LegacyImportRequested;
            messageBus.CancelLegacyImportRequested += MessageBus_CancelLegacyImportRequested;
        }

        private void DetachListeners()
        {
            messageBus.LegacyImportRequested -= MessageBus_LegacyImportRequested;
            messageBus.CancelLegacyImportRequested -= MessageBus_CancelLegacyImportRequested;
        }

        /// <summary>
        /// Wraps the text and stage into event args and publishes them on the bus. Every status
        /// update from this class goes out through this one call.
        /// </summary>
        private void RaiseImportProgress(string message, ImportProgress importProgress)
        {
            var args = new LegacyImportMessageEventArgs(message, importProgress);
            messageBus.NotifyLegacyImportMessageReceived(args);
        }

        private void MessageBus_LegacyImportRequested(object sender, LegacyModelImportOptions e)
        {
            StartProcessing(stream, e);
        }

        private void MessageBus_CancelLegacyImportRequested(object sender, EventArgs e)
        {
            // The null check covers a cancel request that arrives before any import has started.
            cts?.Cancel();
        }

        /// <summary>
        /// Success is checked before error, and anything else is an ordinary stage update. For
        /// example, an event flagged as completed is handled as success even if it also carries an
        /// error.
        /// </summary>
        private void LegacyImporterRunner_ImportingProgressUpdated(object sender, LegacyImportingProgressEventArgs args)
        {
            if (args.IsCompletedSuccessfully)
            {
                OnSuccess(args.LoadResult);
            }
            else if (args.ErrorOccured)
            {
                OnError(args.Error);
            }
            else
            {
                ProcessImportProgress(args);
            }
        }

        /// <summary>
        /// The result is stored before the completion message goes out, so it is already set when
        /// that message is published.
        /// </summary>
        private void OnSuccess(LoadResult loadResult)
        {
            LoadResult = loadResult;
            ProcessImportProgress(new LegacyImportingProgressEventArgs(ImportProgress.ImportingCompleted));
        }

        /// <summary>
        /// Cancellation, seen as an OperationCanceledException, gets a fixed localized message; any
        /// other exception is shown by its own Message text.
        /// </summary>
        private void OnError(Exception error)
        {
            if (error is OperationCanceledException)
            {
                RaiseImportProgress(Strings.StringImportingCancelled, ImportProgress.ImportingCancelled);
                return;
            }

            RaiseImportProgress(error.Message, ImportProgress.ImportingError);
        }

        /// <summary>
        /// Maps each stage to its localized message and publishes it. ImportingError and
        /// ImportingCancelled publish nothing here, since OnError reports those outcomes, and a
        /// value that is not listed throws ArgumentOutOfRangeException.
        /// </summary>
        private void ProcessImportProgress(LegacyImportingProgressEventArgs args)
        {
            switch (args.Progress)
            {
                case ImportProgress.StartedReadingInputFile:
                    RaiseImportProgress(Strings.StringReadingInputFile, args.Progress);
                    break;

                case ImportProgress.StartedConvertingModel:
                    RaiseImportProgress(Strings.StringConvertingLegacyModel, args.Progress);
                    break;

                case ImportProgress.StartedValidatingConvertedModel:
                    RaiseImportProgress(Strings.StringValidatingConvertedModel, args.Progress);
                    break;

                case ImportProgress.StartedMergingSimilarSlabs:
                    RaiseImportProgress(Strings.StringMergingSimilarSlabs, args.Progress);
                    break;

                case ImportProgress.StartedConstructionGridOfCells:
                    RaiseImportProgress(Strings.StringConstructingGridOfCells, args.Progress);
                    break;

                case ImportProgress.StartedSearchingForEmptyCells:
                    RaiseImportProgress(Strings.StringSearchingForEmptyCells, args.Progress);
                    break;

                case ImportProgress.StartedSearchingForSolidCells:
                    RaiseImportProgress(Strings.StringSearchingForSolidCells, args.Progress);
                    break;

                case ImportProgress.StartedMergingShapes:
                    RaiseImportProgress(Strings.StringMergingShapes, args.Progress);
                    break;

                case ImportProgress.StartedMergingOpenings:
                    RaiseImportProgress(Strings.StringMergingOpenings, args.Progress);
                    break;

                case ImportProgress.StartedOrderingShapes:
                    RaiseImportProgress(Strings.StringOrderingShapes, args.Progress);
                    break;

                case ImportProgress.StartedFilteringOpenings:
                    RaiseImportProgress(Strings.StringFilteringOpenings, args.Progress);
                    break;

                // Sent with empty text, so only the stage value is passed on.
                case ImportProgress.FilteringOpeningsCompleted:
                    RaiseImportProgress(string.Empty, args.Progress);
                    break;

                case ImportProgress.ExceededComponentLimitSuggestion:
                    // The reader forces merging of a large model; the window words this notice itself.
                    RaiseImportProgress(string.Empty, args.Progress);
                    break;

                case ImportProgress.MergingCompleted:
                    RaiseImportProgress(Strings.StringMergingCompleted, args.Progress);
                    break;

                case ImportProgress.ImportingCompleted:
                    RaiseImportProgress(Strings.StringImportingCompleted, args.Progress);
                    break;

                case ImportProgress.ImportingError:
                case ImportProgress.ImportingCancelled:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private readonly IStorageFacade storageFacade;
        private readonly IMatsStorageCallback matsStorageCallback;
        private readonly Stream stream;
        private readonly IMessageBus messageBus;
        private readonly ILegacyImportWindowViewModel legacyImportWindow;
        /// <summary>
        /// Null until the first import request and replaced on every request.
        /// </summary>
        private CancellationTokenSource cts;
    }
}
