/*
 * Drives the tables report window and keeps it in step with the solver through the availability
 * checker. The constructor subscribes to the checker's ReportAvailabilityChecked event and to the
 * view's Closing event. An invalid-source notification switches on the "please wait, solving" flag
 * and then falls through to the base invalidation. Show marks the checker current and enables it
 * before the base shows the window. Refresh hands the current model and the view width to a lazily
 * created explorer, and clears the wait flag in a finally block.
 */
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Paged;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Utils;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;
using static MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using System;
using System.ComponentModel;
using System.Windows;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    internal sealed class MatsResultsMainViewModel : ResultsMainViewModelCore<MatsResultsExplorerViewModel>, IMatsResultsMainViewModel
    {
        private readonly IMatsReportingApplicationContext applicationContext;
        private readonly IViewItemsFactory viewItemsFactory;
        private MatsResultsExplorerViewModel explorer;
        private readonly IReportAvailabilityChecker availabilityChecker;
        private readonly IDialogService dialogService;
        private readonly IMouseAndKeyboardService mouseAndKeyboardService;

        public override string RegenerateResultsMessage { get; } = Strings.StringRegenerateTheTables;

        public MatsResultsMainViewModel(IDependencyResolver dependencyResolver, ResultsView view, ILogger logger, IFileSystemService fileSystemService,
            ResultsSettingsWindowViewModel resultsSettingsWindowViewModel, IExceptionHandler exceptionHandler,
            IMatsReporterSettingsManager reporterSettings, IMatsReportingApplicationContext applicationContext,
            IReporterFeaturesDescriptor featuresDescriptor, IViewItemsFactory viewItemsFactory,
            IReportAvailabilityChecker availabilityChecker, IDialogService dialogService, IMouseAndKeyboardService mouseAndKeyboardService)
            : base(dependencyResolver, view, logger, fileSystemService, resultsSettingsWindowViewModel, exceptionHandler, reporterSettings, featuresDescriptor)
        {
            this.applicationContext = applicationContext;
            this.viewItemsFactory = viewItemsFactory;

            this.IsContentPreserved = false;
            this.OutdatedModelDisplayMode = OutdatedModelDisplayMode.MessageWithButton;

            this.availabilityChecker = availabilityChecker;
            this.dialogService = dialogService;
            this.mouseAndKeyboardService = mouseAndKeyboardService;

            this.availabilityChecker.ReportAvailabilityChecked += this.ReportAvailabilityChecker_ReportSourceBecameInvalid;
            this.View.Closing += this.View_Closing;
        }

        /// <summary>
        /// The explorer is created on first access and then reused. Every later read, including
        /// Refresh and View_Closing, returns the same instance.
        /// </summary>
        public override MatsResultsExplorerViewModel Explorer =>
            this.explorer ?? (this.explorer = new MatsResultsExplorerViewModel(this.FileSystemService, this.FeaturesDescriptor, this.ExceptionHandler,
                this.ReporterSettings, this.viewItemsFactory, this.dialogService));

        public override string ResultsAreUnavailableOrOutdatedMessaage => Strings.StringTablesAreUnavailableOrOutdated;

        /// <summary>
        /// The wait flag is raised before the base invalidation runs. Only Refresh clears it again.
        /// </summary>
        protected override void MarkSourceAsInvalid()
        {
            this.ShowPleaseWaitProgramIsSolving = true;
            base.MarkSourceAsInvalid();
        }

        /// <summary>
        /// Returns false when there are no display options. When UpdateOnly is set, it returns true
        /// only if the view is not collapsed. For example, UpdateOnly true with a collapsed view
        /// gives false, while UpdateOnly false shows whatever the visibility.
        /// </summary>
        protected override bool CanShow()
        {
            var settings = this.applicationContext.DisplayOptions;
            return settings != null && (!settings.UpdateOnly || this.View.Visibility != Visibility.Collapsed);
        }

        public override void Show(IGenericLoaderWindow loaderWindow)
        {
            this.availabilityChecker.MarkCurrent();
            this.availabilityChecker.IsEnabled = true;

            base.Show(loaderWindow);
        }

        protected override void Refresh()
        {
            // While the explorer is still refreshing, the window is brought forward and a warning
            // is shown. The method then returns early, before the try block, so the wait flag is
            // left as it was.
            if (this.Explorer.IsRefreshing)
            {
                this.View.BringToFront();

                this.dialogService.Show(this.dialogService.ActiveWindow,
                        $"{StringSpResultsIsRefreshingTheView.Dot(true)}{Strings.StringPleaseWaitUntilItFinishes.Dot()}",
                        StringSpResults, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }

            MatsReportingModel model;

            try
            {
                model = this.applicationContext.Model;

                // The checker is marked current before the explorer is refreshed with the model
                // that was just read.
                this.availabilityChecker.MarkCurrent();
                this.Explorer.ViewContentWidth = this.View.MainContentGridSize.Width;
                this.Explorer.Refresh(model);
                // The title is the tables caption alone when the file name is blank. Otherwise the
                // caption is followed by " - " and the file name without its directory.
                this.Title = $"{Strings.StringTables}{(string.IsNullOrWhiteSpace(model.GeneralInfo.FileName) ? string.Empty : " - " + Path.GetFileName(model.GeneralInfo.FileName))}";
            }
            finally
            {
                this.ShowPleaseWaitProgramIsSolving = false;
            }
        }

        private void View_Closing(object sender, CancelEventArgs e)
        {
            // Any exception thrown while cancelling the pending edit is swallowed, so it cannot
            // interrupt the window closing.
            Ignore.Exception<Exception>(() =>
            {
                this.mouseAndKeyboardService.CancelEdition(this.Explorer?.ElementsAndJointsRangeViewModel.View, false);
            });
        }


        private void ReportAvailabilityChecker_ReportSourceBecameInvalid(object sender, ReportAvailabilityEventArgs e)
        {
            // Notifications that report a valid source are ignored. Only an invalid source
            // triggers the invalidation.
            if (!e.IsSourceValid)
                this.MarkSourceAsInvalid();
        }
    }
}
