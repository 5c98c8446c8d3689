using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Utils;
using MeldaZa.CoreAssets.Logger;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views
{
    /// <summary>A reporter window: its content is bound to the view model set on it.</summary>
    public abstract class ReporterWindowBase : Window
    {
        protected ReporterWindowBase()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        public void SetViewModel(object viewModel) => DataContext = viewModel;

        public void SetOwner(object owner)
        {
            if (owner is Window window && !ReferenceEquals(window, this))
            {
                Owner = window;
            }
        }

        public void BringToFront() => Activate();

        /// <summary>
        /// Each window is made once and shown again on every open (ReporterRunner keeps its view
        /// models), so closing collapses it, as it is before its first show: a dialog's ShowDialog
        /// returns, and the update-only refresh (MatsResultsMainViewModel.CanShow) leaves a closed
        /// window closed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel)
            {
                e.Cancel = true;
                Visibility = Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// The print options panel of the graphical reporter: the paper and orientation of the options
    /// it was given; a change sets the page up again.
    /// </summary>
    public sealed class PrintOptionsPanel : UserControl, IPrintOptionsControl
    {
        private PrintOptions options = new PrintOptions();

        public PrintOptionsPanel()
        {
            var usLetter = new CheckBox { Content = "US letter" };
            usLetter.SetBinding(ToggleButton.IsCheckedProperty, nameof(PrintOptions.UsLetter));
            usLetter.Click += (s, e) => PageSetupChanged?.Invoke(this, EventArgs.Empty);
            var orientation = new ComboBox { ItemsSource = Enum.GetValues(typeof(PaperOrientation)) };
            orientation.SetBinding(Selector.SelectedItemProperty, nameof(PrintOptions.Orientation));
            orientation.SelectionChanged += (s, e) =>
            {
                // Not when the first options are shown: the opening dialog sets the page up itself.
                if (e.RemovedItems.Count > 0)
                {
                    PageSetupChanged?.Invoke(this, EventArgs.Empty);
                }
            };
            var panel = new StackPanel();
            panel.Children.Add(usLetter);
            panel.Children.Add(orientation);
            Content = panel;
        }

        public event EventHandler PageSetupChanged;

        public PrintOptions GetOptions() => options.Clone();

        /// <summary>
        /// Shows the options the dialog opens with; the dialog then lays the page out itself
        /// (ReporterWindowViewModelBase.Execute), so a second layout does not run alongside it.
        /// </summary>
        public void Initialize(PrintOptions printOptions)
        {
            options = printOptions ?? new PrintOptions();
            DataContext = options;
        }

        public void Update(PrintOptionsSetup setup)
        {
        }
    }

    /// <summary>The preview page of the graphical reporter.</summary>
    public sealed class WordAndPdfReportPage : UserControl, IWordAndPdfReportPage
    {
        public WordAndPdfReportPage()
        {
            Viewer = new RadPdfViewer();
            Content = Viewer;
        }

        public RadPdfViewer Viewer { get; }

        public RadPdfViewer MyPdfViewer => Viewer;
    }

    public sealed class GraphicalReporterWindow : ReporterWindowBase, IReporterWindowView
    {
        private readonly PrintOptionsPanel printOptions = new PrintOptionsPanel();
        private readonly WordAndPdfReportPage page = new WordAndPdfReportPage();

        public GraphicalReporterWindow()
        {
            var panel = new DockPanel();
            DockPanel.SetDock(printOptions, Dock.Left);
            panel.Children.Add(printOptions);

            // The view model's title, result action and print and export commands.
            SetBinding(TitleProperty, "WindowTitle");
            var action = new ComboBox { ItemsSource = Enum.GetValues(typeof(GraphicalReporterResultActionType)) };
            action.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, "SelectedAction");
            var print = new Button { Content = "Print" };
            print.SetBinding(Button.CommandProperty, "PrintCommand");
            var export = new Button { Content = "Export" };
            export.SetBinding(Button.CommandProperty, "ExportCommand");
            var actions = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            actions.Children.Add(action);
            actions.Children.Add(export);
            actions.Children.Add(print);
            DockPanel.SetDock(actions, Dock.Bottom);
            panel.Children.Add(actions);

            panel.Children.Add(page);
            Content = panel;
        }

        public IPrintOptionsControl PrintOptionsControl => printOptions;

        public IWordAndPdfReportPage WordAndPdfReportPage => page;
    }

    public sealed partial class ResultsMainWindow : ReporterWindowBase, ResultsView
    {
        public ResultsMainWindow()
        {
            InitializeComponent();
        }

        public Size MainContentGridSize => MainContentGrid.RenderSize;
    }

    public sealed partial class ResultsSettingsWindow : ReporterWindowBase
    {
        public ResultsSettingsWindow()
        {
            InitializeComponent();
        }
    }

    public sealed partial class ReporterSettingsWindow : ReporterWindowBase
    {
        public ReporterSettingsWindow()
        {
            InitializeComponent();
        }
    }

    public sealed partial class ReporterMainWindow : ReporterWindowBase
    {
        public ReporterMainWindow()
        {
            InitializeComponent();
        }
    }

    public sealed partial class OptionsPanelView : UserControl
    {
        public OptionsPanelView()
        {
            InitializeComponent();
        }
    }

    /// <summary>The print dialog of the reporter (MatsPrintViewModel).</summary>
    public sealed partial class PrintWindow : ReporterWindowBase, IPrintView
    {
        public PrintWindow()
        {
            InitializeComponent();
        }

        public IGenericLoaderWindow AssociatedLoaderWindow { get; set; }
    }

    /// <summary>
    /// Shows the tables of a results explorer node as its renderer made them: a grid of the
    /// table's columns per table (the rows' ColumnText00, ColumnText01, ...), header rows first.
    /// The view is made anew each time the node is shown, and handed to the renderer.
    /// </summary>
    public sealed class ResultsTablesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var renderer = (value as ResultsContentOption)?.Renderer;
            if (renderer == null)
            {
                return null;
            }

            var panel = new StackPanel();
            foreach (var table in renderer.GridRenderer.Tables)
            {
                panel.Children.Add(new TextBlock { Text = table.Title });
                var grid = new RadGridView { ItemsSource = table.Rows, AutoGenerateColumns = false, IsReadOnly = true, ShowColumnHeaders = false };
                // At most as high as the window's scroll viewer shows, so a long table scrolls its
                // own rows, which stay virtualized (the scroll viewer measures without a limit).
                grid.SetBinding(FrameworkElement.MaxHeightProperty, new Binding(nameof(ScrollViewer.ViewportHeight))
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ScrollViewer), 1)
                });
                for (int column = 0; column < table.ColumnCount; column++)
                {
                    var gridColumn = new GridViewDataColumn
                    {
                        DataMemberBinding = new Binding("ColumnText" + column.ToString("00", CultureInfo.InvariantCulture)),
                        IsSortable = renderer.GridRenderer.IsGridSortable
                    };
                    if (renderer.GridRenderer.ColumnWidth > 0)
                    {
                        gridColumn.Width = renderer.GridRenderer.ColumnWidth;
                    }

                    grid.Columns.Add(gridColumn);
                }

                panel.Children.Add(grid);
            }

            renderer.View = panel;
            return panel;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    /// <summary>The results window's settings: hiding inactive items and keeping the explorer layout.</summary>
    public sealed class ResultsSettingsViewModel : ResultsSettingsWindowViewModel
    {
        public ResultsSettingsViewModel(IDependencyResolver dependencyResolver, IReporterFeaturesDescriptor featuresDescriptor, object view, ILogger logger, IMatsReporterSettingsManager settings)
            : base(dependencyResolver, view, logger)
        {
            FeaturesDescriptor = featuresDescriptor;
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        public IReporterFeaturesDescriptor FeaturesDescriptor { get; }

        public IMatsReporterSettingsManager Settings { get; }

        public bool HideInactiveItems
        {
            get => Settings.ResultsExplorerHideInactiveItems;
            set => Settings.ResultsExplorerHideInactiveItems = value;
        }

        public bool KeepExplorerConfiguration
        {
            get => Settings.KeepResultsExplorerConfiguration;
            set => Settings.KeepResultsExplorerConfiguration = value;
        }
    }

    /// <summary>The reporter's settings window.</summary>
    public interface IReporterSettingsViewModel
    {
        IMatsReporterSettingsManager Settings { get; }
    }

    public sealed class ReporterSettingsViewModel : BaseViewModel<object>, IReporterSettingsViewModel
    {
        public ReporterSettingsViewModel(IDependencyResolver dependencyResolver, object view, ILogger logger, IMatsReporterSettingsManager settings, IReporterFeaturesDescriptor featuresDescriptor, ICommandFactory commandFactory)
            : base(dependencyResolver, view, logger)
        {
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
            FeaturesDescriptor = featuresDescriptor;
            CommandFactory = commandFactory;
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

        public IMatsReporterSettingsManager Settings { get; }

        public IReporterFeaturesDescriptor FeaturesDescriptor { get; }

        public ICommandFactory CommandFactory { get; }

        public bool HideInactiveItems
        {
            get => Settings.ReporterExplorerHideInactiveItems;
            set => Settings.ReporterExplorerHideInactiveItems = value;
        }

        public bool SplitLongTables
        {
            get => Settings.ReporterSplitLongTables;
            set => Settings.ReporterSplitLongTables = value;
        }
    }

    /// <summary>The reporter's options panel: the report format and its state.</summary>
    public sealed class OptionsPanelViewModel : BaseViewModel<object>
    {
        public OptionsPanelViewModel(IDependencyResolver dependencyResolver, object view, ILogger logger, IReportingState reportingState)
            : base(dependencyResolver, view, logger)
        {
            ReportingState = reportingState ?? throw new ArgumentNullException(nameof(reportingState));
            if (view is FrameworkElement element)
            {
                element.DataContext = this;
            }
        }

        public IReportingState ReportingState { get; }
    }
}
