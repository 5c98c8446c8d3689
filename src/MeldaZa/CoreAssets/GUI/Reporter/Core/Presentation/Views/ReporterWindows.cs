using System;
using System.Windows;
using System.Windows.Controls;
using ch;
using dg;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.Logger;
using Telerik.Windows.Documents.Fixed.UI;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views
{
    /// <summary>A reporter window laid out in code: its content is bound to the view model set on it.</summary>
    public abstract class ReporterWindowBase : Window
    {
        protected ReporterWindowBase()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = new ContentControl();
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
    }

    /// <summary>The print options panel of the graphical reporter: keeps the options it was given.</summary>
    public sealed class PrintOptionsPanel : UserControl, IPrintOptionsControl
    {
        private PrintOptions options = new PrintOptions();

        public event EventHandler PageSetupChanged;

        public PrintOptions GetOptions() => options.Clone();

        public void Initialize(PrintOptions printOptions)
        {
            options = printOptions ?? new PrintOptions();
            PageSetupChanged?.Invoke(this, EventArgs.Empty);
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

    public sealed class ResultsMainWindow : ReporterWindowBase, ResultsView
    {
        public Size MainContentGridSize => RenderSize;
    }

    public sealed class ResultsSettingsWindow : ReporterWindowBase
    {
    }

    public sealed class ReporterSettingsWindow : ReporterWindowBase
    {
    }

    public sealed class ReporterMainWindow : ReporterWindowBase
    {
    }

    public sealed class OptionsPanelView : UserControl
    {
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
        }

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
    public sealed class OptionsPanelViewModel2 : BaseViewModel<object>
    {
        public OptionsPanelViewModel2(IDependencyResolver dependencyResolver, object view, ILogger logger, IReportingState reportingState)
            : base(dependencyResolver, view, logger)
        {
            ReportingState = reportingState ?? throw new ArgumentNullException(nameof(reportingState));
        }

        public IReportingState ReportingState { get; }
    }
}
