using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.Factories;
using App.ModelMapping;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.Reporting;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using Program.Tests.ViewModels;
using ReportHelpers;
using Xunit;

namespace Program.Tests.Execute
{
    /// <summary>
    /// The solve the execute panel starts: the solver window's view model runs the solver stand-in on the
    /// project (as the program does, FemAnalyzer32/symeVo.exe beside the program, the 32-bit setting
    /// sparing the processor query) and closes its window once the results are in.
    /// </summary>
    public sealed class ExecuteTests : IDisposable
    {
        /// <summary>The solver window without its XAML: a dialog that lasts until it is closed, then is hidden as BaseWindow hides it.</summary>
        private sealed class SolverWindow : ISolverProcessingWindowView
        {
            private readonly AutoResetEvent closed = new AutoResetEvent(false);

            public event MouseButtonEventHandler PreviewMouseDown;
            public event RoutedEventHandler Loaded;
            public event KeyEventHandler KeyDown;
            public event EventHandler<ValidationErrorEventArgs> BindingValidationOccurred;

            public object DataContext { get; set; }
            public CommandBindingCollection CommandBindings => null;
            public InputBindingCollection InputBindings => null;
            public Visibility Visibility { get; set; } = Visibility.Collapsed;
            public int Shown { get; private set; }
            public bool ClosedBySolve { get; private set; }

            public void SetOwner(object owner)
            {
            }

            public bool? ShowDialog()
            {
                Shown++;
                Visibility = Visibility.Visible;
                ClosedBySolve = closed.WaitOne(TimeSpan.FromMinutes(2));
                Visibility = Visibility.Hidden;
                return null;
            }

            public void Close() => closed.Set();
        }

        private sealed class Runner : IReporterRunner
        {
            public void ShowReporter() { }
            public void ShowResults() { }
            public void UpdateOnly() { }
            public void CloseResults() { }
            public void CloseReporter() { }
            public void CloseAll() { }
            public GraphicalReportResult ShowGraphicalReporter(GraphicalReportArgs parameters) => null;
            public void UpdateOnlyReporter() { }
            public void CancelReportGeneration() { }
        }

        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "execute-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string previous = Environment.CurrentDirectory;
        private readonly SolverWindow window = new SolverWindow();
        internal readonly PanelServices Services;
        internal readonly SolverResultsService Results;
        internal readonly ProjectChangesTracker Tracker;
        internal readonly MatsReporterSettings ReportSettings;
        internal readonly SolverProcessingWindowViewModel Solver;

        public ExecuteTests()
        {
            // The project's folder, which holds no solver, is the current directory, as after the open dialog.
            Environment.CurrentDirectory = folder;

            var undo = new DefaultUndoManager();
            var provider = new XMLSettingsProvider(Path.Combine(folder, "settings.xml"), new LocalCacheProvider());
            var converter = new StorageModelConverter(undo, new ApplicationFacade());
            var project = new ProductModel.ProductModelTests().Project();
            project.SetModel(converter.Convert(Analysis.AnalyticalModelTests.SmallMat()), false);
            ReportSettings = new MatsReporterSettings(Logger.Instance, provider, provider);
            ReportSettings.InitializeAllSettings();
            Results = new SolverResultsService(undo, new UndoManagerScopeService(), project, ReportSettings);

            // A saved project (the solver's files are written beside it) without changes.
            Tracker = new ProjectChangesTracker(undo) { CurrentlyLoadedFilePath = Path.Combine(folder, "mat.mats") };
            File.WriteAllText(Tracker.CurrentlyLoadedFilePath, string.Empty);

            Services = new PanelServices
            {
                ProjectContext = project,
                StorageModelConverter = converter,
                SettingsManager = new SettingsManager(Logger.Instance, provider, provider) { Force32BitSolver = true },
                FileSystemService = new FileSystemService(),
                WindowLocator = new WindowLocator(),
                MessageBus = new MessageBus(),
                Logger = Logger.Instance,
                DialogService = new DialogService(null) { Enabled = false },
                ApplicationInfo = new AppInfoProvider(),
            };
            Solver = new SolverProcessingWindowViewModel(new Lazy<ISolverProcessingWindowView>(() => window), Services, Tracker, null, Results, new Runner());
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
            Directory.Delete(folder, true);
        }

        /// <summary>Runs one solve through the solver window as the execute command does; true once its results are in.</summary>
        internal bool Solve()
        {
            Results.Clear();
            Solver.Show();
            return window.ClosedBySolve && Results.State == SolverStateEnum.SolveCompleted && Results.Results != null;
        }

        // A closed solver window is only hidden, so each later solve shows it again and runs.
        [Fact]
        public void EachExecuteShowsTheSolverWindowUntilItsResultsAreIn()
        {
            Assert.True(Solve());
            Assert.Equal(1, window.Shown);

            Assert.True(Solve());
            Assert.Equal(2, window.Shown);
        }
    }
}
