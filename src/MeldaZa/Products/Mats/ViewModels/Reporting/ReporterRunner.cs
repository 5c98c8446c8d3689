/*
 * Opens, refreshes and closes the reporter, results and graphical reporter windows, creating each
 * view model lazily on first use with a shared dependency resolver. Before a window is shown, the
 * data provider prepares the model, fully for a first show or in update-only mode for a refresh.
 * MarkAsCurrent snapshots the current screenshots and a clone of the reporter settings.
 * DiagramsHaveChanged compares against that snapshot, so a visible, current reporter is only
 * brought to front and a settings change refreshes it only when something differs. Rebuild
 * requests raised by the windows are posted back to the application thread.
 */
using ReportHelpers;
using ReportPrinting.ViewModels;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
  /// <summary>
  ///     Defines Reporter and Results management actions.
  /// </summary>
  internal sealed class ReporterRunner : IReporterRunner
  {
    /// <summary>
    /// Snapshot of screenshot entries taken by MarkAsCurrent; DiagramsHaveChanged compares the
    /// provider's current list against it.
    /// </summary>
    private readonly List<ReporterImageData> previousScreenshoots = new List<ReporterImageData>();
    /// <summary>
    /// Each window view model is built by its Create method on the first access of Value, so code
    /// that must not create a window checks IsValueCreated first.
    /// </summary>
    private readonly Lazy<IMatsGraphicalReporterWindowViewModel> graphicalReporterMainWindowViewModelLazy;
    private readonly Lazy<IMatsReporterMainViewModel> reporterMainViewModelLazy;
    private readonly Lazy<IMatsResultsMainViewModel> resultsMainViewModelLazy;
    private readonly IReporterFeaturesDescriptor featuresDescriptor;
    private readonly ILogger logger;
    private readonly IFileSystemService fileSystemService;
    private readonly IDialogService dialogService;
    private readonly IMatsReporterSettingsManager reporterSettings;
    private readonly IReporterCommands commands;
    private readonly IMatsReportingApplicationContext applicationContext;
    private readonly IExceptionHandler exceptionHandler;
    private readonly IReportFontSizeInfoProvider fontSizeInfoProvider;
    private readonly ICommandFactory commandFactory;
    private readonly IReporterDataProvider reporterDataProvider;
    private readonly IViewItemsFactory viewItemsFactory;
    private readonly IProjectContext project;
    private readonly ISettingsManager settings;
    private readonly ProxyDependencyResolver dependencyResolver = new ProxyDependencyResolver();
    private readonly IMouseAndKeyboardService mouseAndKeyboardService;
    private readonly ISolverResultsService solverResults;
    private readonly IReportAvailabilityChecker reporterChecker;
    /// <summary>
    /// The reporter and results windows each receive their own clone of the injected availability
    /// checker.
    /// </summary>
    private readonly IReportAvailabilityChecker resultsChecker;
    /// <summary>
    /// Null until the first MarkAsCurrent, which makes DiagramsHaveChanged return true until then.
    /// </summary>
    private ReporterSettings previousReporterSettings;
    private readonly IApplicationInfoProvider applicationInfoProvider;

    public ReporterRunner(IReporterFeaturesDescriptor featuresDescriptor, ILogger logger,
      IFileSystemService fileSystemService, IDialogService dialogService,
      IMatsReporterSettingsManager reporterSettings, IReporterCommands commands,
      IMatsReportingApplicationContext applicationContext, IExceptionHandler exceptionHandler,
      IReportFontSizeInfoProvider fontSizeInfoProvider, IApplicationInfoProvider applicationInfoProvider,
      ICommandFactory commandFactory, IReporterDataProvider reporterDataProvider, IViewItemsFactory viewItemsFactory,
      IReportAvailabilityChecker availabilityChecker, IProjectContext project, ISettingsManager settings,
      IMouseAndKeyboardService mouseAndKeyboardService, ISolverResultsService solverResults, IMessageBus messageBus)
    {
      // Twelve dependencies are null-checked and throw ArgumentNullException; the remaining ones
      // are stored or used as given.
      this.applicationInfoProvider =
        applicationInfoProvider ?? throw new ArgumentNullException(nameof(applicationInfoProvider));
      this.featuresDescriptor = featuresDescriptor ?? throw new ArgumentNullException(nameof(featuresDescriptor));
      this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
      this.fileSystemService = fileSystemService ?? throw new ArgumentNullException(nameof(fileSystemService));
      this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
      this.reporterSettings = reporterSettings ?? throw new ArgumentNullException(nameof(reporterSettings));
      this.commands = commands ?? throw new ArgumentNullException(nameof(commands));
      this.applicationContext = applicationContext ?? throw new ArgumentNullException(nameof(applicationContext));
      this.exceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));
      this.fontSizeInfoProvider = fontSizeInfoProvider ?? throw new ArgumentNullException(nameof(fontSizeInfoProvider));
      this.commandFactory = commandFactory ?? throw new ArgumentNullException(nameof(commandFactory));
      this.reporterDataProvider = reporterDataProvider ?? throw new ArgumentNullException(nameof(reporterDataProvider));
      this.viewItemsFactory = viewItemsFactory;
      this.project = project;
      this.settings = settings;
      this.mouseAndKeyboardService = mouseAndKeyboardService;
      this.solverResults = solverResults;
      // One clone goes to the reporter window and one to the results window; the injected instance
      // itself is then enabled.
      this.reporterChecker = availabilityChecker.Clone();
      this.resultsChecker = availabilityChecker.Clone();
      availabilityChecker.IsEnabled = true;

      // Registered once here and shared through dependencyResolver with every view model the
      // Create methods build.
      dependencyResolver.RegisterInstance(applicationInfoProvider);
      dependencyResolver.RegisterInstance(commandFactory);
      reporterMainViewModelLazy = new Lazy<IMatsReporterMainViewModel>(CreateReporterMainViewModel);
      resultsMainViewModelLazy = new Lazy<IMatsResultsMainViewModel>(CreateResultsMainWindowViewModel);
      graphicalReporterMainWindowViewModelLazy =
        new Lazy<IMatsGraphicalReporterWindowViewModel>(CreateGraphicalReporterWindowViewModel);
      // Every settings change runs MessageBus_SettingsChanged, which refreshes an open reporter
      // only when DiagramsHaveChanged.
      messageBus.SettingsChanged += MessageBus_SettingsChanged;
    }

    /// <summary>
    ///   Creates graphical report.
    /// </summary>
    /// <param name="parameters">The reporter specific parameters.</param>
    /// <returns>The result of the report generation.</returns>
    public GraphicalReportResult ShowGraphicalReporter(GraphicalReportArgs parameters)
    {
      // The first call creates the graphical reporter view model, and each call runs it with a new
      // WordReportGenerator.
      return graphicalReporterMainWindowViewModelLazy.Value.Execute(new WordReportGenerator(), parameters);
    }

    public void CancelReportGeneration()
    {
      // Checked first so that cancelling never creates a reporter view model that was never
      // opened.
      if (reporterMainViewModelLazy.IsValueCreated)
      {
        reporterMainViewModelLazy.Value.CancelReportGeneration(true);
      }
    }

    public void ShowReporter()
    {
      // Reading Value creates the reporter view model on the first call; if
      // TryBringReporterToFront returns true, nothing else is done.
      if (reporterMainViewModelLazy.Value.TryBringReporterToFront())
      {
        return;
      }

      reporterDataProvider.PrepareModelForReporter(false);
      var viewModel = reporterMainViewModelLazy.Value;
      // A visible reporter with a generated report and unchanged diagrams and settings is only
      // brought to front, without a rebuild.
      if (viewModel.View.Visibility == Visibility.Visible && viewModel.HasGeneratedReport() && !DiagramsHaveChanged())
      {
        viewModel.BringToFront();
        return;
      }

      // The snapshot is taken before Show, so later comparisons use the state prepared above.
      MarkAsCurrent();
      viewModel.Show();
    }

    public void ShowResults()
    {
      // Unlike ShowReporter, results are always prepared and shown, with no up-to-date check.
      reporterDataProvider.PrepareModelForReporter(false);
      resultsMainViewModelLazy.Value.Show();
    }

    public void UpdateOnlyReporter()
    {
      // Refreshes only an existing reporter, so a settings change never opens a new one.
      if (!reporterMainViewModelLazy.IsValueCreated)
      {
        return;
      }
      if (reporterMainViewModelLazy.Value.TryBringReporterToFront())
      {
        return;
      }
      // Prepared in update-only mode, then shown, and the snapshot is taken afterwards.
      reporterDataProvider.PrepareModelForReporter(true);
      reporterMainViewModelLazy.Value.Show();
      MarkAsCurrent();
    }

    public void UpdateOnly()
    {
      // Returns only when neither window exists; if just one exists, only that one is refreshed
      // below.
      if (!(resultsMainViewModelLazy.IsValueCreated || reporterMainViewModelLazy.IsValueCreated))
        return;
      // If the reporter exists and TryBringReporterToFront returns true, the results window is not
      // refreshed either.
      if (reporterMainViewModelLazy.IsValueCreated && reporterMainViewModelLazy.Value.TryBringReporterToFront())
        return;
      // One update-only preparation serves both windows.
      reporterDataProvider.PrepareModelForReporter(true);
      if (resultsMainViewModelLazy.IsValueCreated)
        resultsMainViewModelLazy.Value.Show();
      if (reporterMainViewModelLazy.IsValueCreated)
        reporterMainViewModelLazy.Value.Show();
      MarkAsCurrent();
    }

    public void CloseResults()
    {
      if (resultsMainViewModelLazy.IsValueCreated)
      {
        // The IsValueCreated check keeps this from creating a view model just to close it; the
        // close call is wrapped in Ignore.Exception<Exception>.
        Ignore.Exception<Exception>(() => resultsMainViewModelLazy.Value.View.Close());
      }
    }

    public void CloseReporter()
    {
      if (reporterMainViewModelLazy.IsValueCreated)
      {
        Ignore.Exception<Exception>(() => reporterMainViewModelLazy.Value.View.Close());
      }
    }

    public void CloseAll()
    {
      CloseResults();
      CloseReporter();
    }

    private void MessageBus_SettingsChanged(object sender, EventArgs e)
    {
      if (DiagramsHaveChanged())
      {
        UpdateOnlyReporter();
      }
    }

    private void Results_OutdatedReportRebuildRequested(object sender, EventArgs e)
    {
      // Rebuild requests are posted with BeginInvokeOnApplicationThread rather than run inside the
      // handler.
      LayoutHelper.BeginInvokeOnApplicationThread(ShowResults);
    }

    private void Reporter_OutdatedReportRebuildRequested(object sender, EventArgs e)
    {
      LayoutHelper.BeginInvokeOnApplicationThread(ShowReporter);
    }

    private void ViewModel_ReportGenerated(object sender, EventArgs e)
    {
      // A finished report becomes the new baseline for DiagramsHaveChanged.
      MarkAsCurrent();
    }

    private void MarkAsCurrent()
    {
      // The list is cleared and refilled with the current entries, and the settings are kept as a
      // clone for a later CompareTo.
      previousScreenshoots.Clear();
      previousScreenshoots.AddRange(reporterDataProvider.Screenshots);
      previousReporterSettings = settings.ReporterSettings.Clone();
    }

    private bool DiagramsHaveChanged()
    {
      // Screenshots count as changed when the counts differ or any earlier entry is now missing
      // according to Contains. For example, [A, B] against [B, C] has equal counts, but A is
      // missing, so the result is true.
      if (previousScreenshoots.Count != reporterDataProvider.Screenshots.Count ||
          previousScreenshoots.All(item => reporterDataProvider.Screenshots.Contains(item)) == false)
      {
        return true;
      }
      // With unchanged screenshots, the result is false only when a snapshot exists and CompareTo
      // returns 0. Before any MarkAsCurrent, even two empty screenshot lists give true.
      if (previousReporterSettings != null && previousReporterSettings.CompareTo(settings.ReporterSettings) == 0)
      {
        return false;
      }
      return true;
    }

    private IMatsGraphicalReporterWindowViewModel CreateGraphicalReporterWindowViewModel()
    {
      // Built with a new GraphicalReporterWindow, once per runner through the lazy field.
      MatsGraphicalReporterMainWindowViewModel viewModel = new MatsGraphicalReporterMainWindowViewModel(
        dependencyResolver,
        new GraphicalReporterWindow(),
        logger,
        project,
        reporterSettings,
        fileSystemService,
        exceptionHandler,
        dialogService,
        applicationInfoProvider);

      return viewModel;
    }

    private IMatsResultsMainViewModel CreateResultsMainWindowViewModel()
    {
      // The results view model gets its own settings window view model and the results
      // availability checker.
      var settingsWindowViewModel = new ResultsSettingsViewModel(dependencyResolver, featuresDescriptor,
        new ResultsSettingsWindow(), logger, reporterSettings);

      var viewModel = new MatsResultsMainViewModel(dependencyResolver, new ResultsMainWindow(), logger,
        fileSystemService, settingsWindowViewModel, exceptionHandler, reporterSettings, applicationContext,
        featuresDescriptor, viewItemsFactory, resultsChecker, dialogService, mouseAndKeyboardService);

      // Outdated rebuild requests from the results window reopen it through ShowResults.
      viewModel.OutdatedReportRebuildRequested += Results_OutdatedReportRebuildRequested;

      return viewModel;
    }

    private IMatsReporterMainViewModel CreateReporterMainViewModel()
    {
      // The reporter view model is built with its settings window, options panel and the reporter
      // availability checker.
      IReporterSettingsViewModel settingsWindowViewModel = new ReporterSettingsViewModel(dependencyResolver,
        new ReporterSettingsWindow(), logger, reporterSettings, featuresDescriptor, commandFactory);

      OptionsPanelViewModel panelViewModel = new OptionsPanelViewModel(dependencyResolver,
        new OptionsPanelView(), logger, applicationContext);

      var viewModel = new MatsReporterMainViewModel(dependencyResolver,
        featuresDescriptor, new ReporterMainWindow(), logger, fileSystemService, dialogService, reporterSettings,
        settingsWindowViewModel, commands, applicationContext,
        panelViewModel, exceptionHandler, fontSizeInfoProvider, viewItemsFactory,
        mouseAndKeyboardService, reporterChecker, solverResults);

      viewModel.OutdatedReportRebuildRequested += Reporter_OutdatedReportRebuildRequested;
      // ReportGenerated resets the snapshot, so the new report is treated as current.
      viewModel.ReportGenerated += ViewModel_ReportGenerated;

      return viewModel;
    }
  }
}
