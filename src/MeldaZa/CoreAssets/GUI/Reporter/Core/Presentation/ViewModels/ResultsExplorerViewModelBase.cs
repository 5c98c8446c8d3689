using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Utils;
using ReporterState;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels
{
    /// <summary>
    /// The results explorer: a tree of result sections, one of which is shown as grid tables and
    /// can be exported as text, Excel or CSV.
    /// </summary>
    public abstract class ResultsExplorerViewModelBase : NotifyPropertyChangedObjectBase
    {
        private ResultsContentOption shownContentOption;
        private TabularRenderer selectedRenderer;
        private string tableTitle;
        private bool isBusy;
        private bool isNavigationEnabled;

        protected ResultsExplorerViewModelBase(IReporterFeaturesDescriptor featuresDescriptor, IMatsReporterSettingsManager settingsManager, IFileSystemService fileSystemService, IExceptionHandler exceptionHandler)
        {
            FeaturesDescriptor = featuresDescriptor;
            SettingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
            FileSystemService = fileSystemService;
            ExceptionHandler = exceptionHandler;
            ExportCommand = new DelegateCommand(ExecuteExportCommand, CanExecuteExportCommand);
        }

        public event EventHandler NavigationOptionResultsDataLimitsChanged;

        protected IReporterFeaturesDescriptor FeaturesDescriptor { get; }

        protected IMatsReporterSettingsManager SettingsManager { get; }

        protected IFileSystemService FileSystemService { get; }

        protected IExceptionHandler ExceptionHandler { get; }

        /// <summary>The root nodes.</summary>
        public List<ResultsContentOption> Items { get; } = new List<ResultsContentOption>();

        /// <summary>The nodes that show tables, in tree order, for stepping through them.</summary>
        public RadObservableCollection<ResultsContentOption> NonHeaderOptions { get; } = new RadObservableCollection<ResultsContentOption>();

        public IList<ResultsContentOption> NavigationIndex => NonHeaderOptions;

        public virtual object BottomContent => null;

        public virtual bool HideInactiveItems => false;

        protected abstract ResultsContentOption DefaultOption { get; }

        public TimeSpan ShowBusyMessageAfter { get; set; }

        public bool AutoAdjustColumnWidth { get; set; } = true;

        public double CurrentAvailableWidth { get; set; }

        /// <summary>Width of the window's content area, for fitting the table columns.</summary>
        public double ViewContentWidth
        {
            get => CurrentAvailableWidth;
            set => CurrentAvailableWidth = value;
        }

        public bool IsNavigationEnabled
        {
            get => isNavigationEnabled;
            set
            {
                Set(ref isNavigationEnabled, value, nameof(IsNavigationEnabled));
                ExportCommand.InvalidateCanExecute();
            }
        }

        public bool IsBusy
        {
            get => isBusy;
            set => Set(ref isBusy, value, nameof(IsBusy));
        }

        public ResultsContentOption ShownContentOption
        {
            get => shownContentOption;
            set
            {
                Set(ref shownContentOption, value, nameof(ShownContentOption));
                RaisePropertyChanged(nameof(SelectedOption));
                ExportCommand.InvalidateCanExecute();
            }
        }

        /// <summary>The node chosen in the tree: choosing one shows its section.</summary>
        public ResultsContentOption SelectedOption
        {
            get => ShownContentOption;
            set => Navigate(value);
        }

        /// <summary>Asks for a file of the format given as parameter (text, Excel or CSV) and writes the shown section into it.</summary>
        public DelegateCommand ExportCommand { get; }

        public TabularRenderer SelectedRenderer
        {
            get => selectedRenderer;
            set => Set(ref selectedRenderer, value, nameof(SelectedRenderer));
        }

        public string TableTitle
        {
            get => tableTitle;
            set => Set(ref tableTitle, value, nameof(TableTitle));
        }

        /// <summary>Writes the section of <paramref name="option"/> into a file of the format.</summary>
        public void Export(ResultsContentOption option, ReportFileFormat format, string path)
        {
            if (CanExecuteExportCommand(null))
            {
                DoExport(option ?? ShownContentOption, format, path);
            }
        }

        protected abstract void DoExport(ResultsContentOption option, ReportFileFormat format, string path);

        /// <summary>The file is offered in the folder and under the name of the project.</summary>
        private void ExecuteExportCommand(object parameter)
        {
            var format = (ReportFileFormat)parameter;
            string project = GetInputFileName();
            string path = FileSystemService.ExecuteFileSaveDialog(SaveDialogFactory.Create(
                string.IsNullOrWhiteSpace(project) ? null : Path.GetDirectoryName(project), Path.GetFileNameWithoutExtension(project), format));
            if (string.IsNullOrWhiteSpace(path))
            {
                return;
            }

            try
            {
                Export(ShownContentOption, format, path);
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(path, e);
            }
        }

        protected virtual bool CanExecuteExportCommand(object parameter) => ShownContentOption != null;

        protected abstract string GetInputFileName();

        protected abstract void RefreshOption(ResultsContentOption contentOption, bool force = false);

        /// <summary>Shows the section of the node, or the default section.</summary>
        public void Navigate(ResultsContentOption option) => RefreshOption(option ?? DefaultOption, false);

        protected virtual void ExpandCollapse(bool isExpanded) => ForEachOption(item => item.IsExpanded = isExpanded);

        /// <summary>Runs <paramref name="action"/> on every node, parents first.</summary>
        protected void ForEachOption(Action<ResultsContentOption> action)
        {
            foreach (var node in Items.SelectMany(Flatten).ToList())
            {
                action(node);
            }
        }

        private static IEnumerable<ResultsContentOption> Flatten(ResultsContentOption node) => new[] { node }.Concat(node.Children.SelectMany(Flatten));

        /// <summary>Forgets the section shown before a new model is shown.</summary>
        protected void PrepareRefresh()
        {
            ShownContentOption = null;
            SelectedRenderer = null;
            ForEachOption(item => item.Renderer?.Generate(0));
        }

        /// <summary>Shows only the enabled sections when inactive ones are hidden.</summary>
        protected void ApplyResultsFilter() => ForEachOption(item => item.UpdateEnabledStateRecursively());

        protected void FilterResults(ResultsContentOption option) => TableTitle = option?.Name;

        protected void InvalidateCommands()
        {
            RaisePropertyChanged(nameof(ShownContentOption));
            ExportCommand.InvalidateCanExecute();
        }

        /// <summary>Expands the nodes saved in the user's results explorer configuration (names separated by ';').</summary>
        protected void LoadLastExplorerConfiguration()
        {
            var expanded = new HashSet<string>((SettingsManager.ResultsExplorerConfiguration ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            ForEachOption(item => item.IsExpanded = item.Name != null && expanded.Contains(item.Name));
        }

        protected void OnNavigationOptionResultsDataLimitsChanged()
        {
            ShownContentOption?.Renderer?.Generate(0);
            NavigationOptionResultsDataLimitsChanged?.Invoke(this, EventArgs.Empty);
            if (ShownContentOption != null)
            {
                RefreshOption(ShownContentOption, true);
            }
        }

        private void Set<T>(ref T field, T value, string name)
        {
            if (!Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(name);
            }
        }
    }
}
