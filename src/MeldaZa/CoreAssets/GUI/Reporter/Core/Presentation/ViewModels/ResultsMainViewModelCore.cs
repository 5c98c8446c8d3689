using System;
using System.ComponentModel;
using System.Windows;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.Logger;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels
{
    /// <summary>The results (tables) window.</summary>
    public interface ResultsView
    {
        event CancelEventHandler Closing;

        Visibility Visibility { get; set; }

        Size MainContentGridSize { get; }

        void SetViewModel(object viewModel);

        void Show();

        void BringToFront();

        void Close();
    }

    /// <summary>The settings window of the results window.</summary>
    public class ResultsSettingsWindowViewModel : BaseViewModel<object>
    {
        public ResultsSettingsWindowViewModel(IDependencyResolver dependencyResolver, object view, ILogger logger)
            : base(dependencyResolver, view, logger)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = this;
            }

            // The window shows the settings as they are now (they are read anew on each show).
            ShowCommand = new DelegateCommand(_ =>
            {
                RefreshAllProperties();
                ((Window)View).ShowDialog();
            });
        }

        /// <summary>Shows the settings window until it is closed.</summary>
        public DelegateCommand ShowCommand { get; }
    }

    /// <summary>
    /// The results window: its explorer shows the tables of the current model; when the model
    /// the tables were made from is outdated, the window says so and offers a rebuild.
    /// </summary>
    public abstract class ResultsMainViewModelCore<TExplorer> : BaseViewModel<ResultsView>
        where TExplorer : ResultsExplorerViewModelBase
    {
        private bool showPleaseWaitProgramIsSolving;
        private bool isSourceInvalid;
        private string title;

        protected ResultsMainViewModelCore(IDependencyResolver dependencyResolver, ResultsView view, ILogger logger, IFileSystemService fileSystemService,
            ResultsSettingsWindowViewModel settingsWindowViewModel, IExceptionHandler exceptionHandler, IMatsReporterSettingsManager reporterSettings, IReporterFeaturesDescriptor featuresDescriptor)
            : base(dependencyResolver, view, logger)
        {
            FileSystemService = fileSystemService;
            SettingsWindowViewModel = settingsWindowViewModel;
            ExceptionHandler = exceptionHandler;
            ReporterSettings = reporterSettings;
            FeaturesDescriptor = featuresDescriptor;
            RebuildCommand = new DelegateCommand(_ => RequestRebuild());
        }

        /// <summary>Raised when the user asks to rebuild outdated tables.</summary>
        public event EventHandler OutdatedReportRebuildRequested;

        protected IFileSystemService FileSystemService { get; }

        public ResultsSettingsWindowViewModel SettingsWindowViewModel { get; }

        protected IExceptionHandler ExceptionHandler { get; }

        protected IMatsReporterSettingsManager ReporterSettings { get; }

        protected IReporterFeaturesDescriptor FeaturesDescriptor { get; }

        public abstract TExplorer Explorer { get; }

        public virtual string RegenerateResultsMessage => string.Empty;

        public virtual string ResultsAreUnavailableOrOutdatedMessaage => string.Empty;

        /// <summary>Whether the shown tables stay while the model is outdated.</summary>
        public bool IsContentPreserved { get; set; }

        public OutdatedModelDisplayMode OutdatedModelDisplayMode { get; set; }

        public bool IsSourceInvalid
        {
            get => isSourceInvalid;
            private set
            {
                isSourceInvalid = value;
                RaisePropertyChanged(nameof(IsSourceInvalid));
            }
        }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public bool ShowPleaseWaitProgramIsSolving
        {
            get => showPleaseWaitProgramIsSolving;
            set
            {
                showPleaseWaitProgramIsSolving = value;
                RaisePropertyChanged(nameof(ShowPleaseWaitProgramIsSolving));
            }
        }

        public void Show() => Show(null);

        /// <summary>Refreshes the tables and shows the window, when it may be shown.</summary>
        public virtual void Show(IGenericLoaderWindow loaderWindow)
        {
            if (!CanShow())
            {
                loaderWindow?.Close();
                return;
            }

            View.SetViewModel(this);
            IsSourceInvalid = false;
            Refresh();
            loaderWindow?.Close();
            View.Show();
        }

        /// <summary>The button of the outdated tables' message: asks for the rebuild.</summary>
        public DelegateCommand RebuildCommand { get; }

        /// <summary>Asks the owner to rebuild the outdated tables.</summary>
        public void RequestRebuild() => OutdatedReportRebuildRequested?.Invoke(this, EventArgs.Empty);

        protected virtual bool CanShow() => true;

        protected abstract void Refresh();

        protected virtual void MarkSourceAsInvalid() => IsSourceInvalid = true;
    }
}
