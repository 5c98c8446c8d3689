/*
 * Runs a project through the solver and report generation without a user interface, printing
 * progress and errors to the console. Execute normalizes the paths, then RunSolver loads and
 * validates the input and either reuses solver output found on disk or runs the solver;
 * GenerateReports runs only if results were processed. State passes through the injected solver
 * results service: PrepareSolverInput stores the input and analytical models there,
 * ProcessSolverResults stores results and interop, and PrepareReporterData reads them back. The
 * class is also the storage callback given to project loaders and records unreadable input in a
 * flag.
 */
namespace MeldaZa.Products.Mats.Core.Application.Commandline {
  using System;
  using System.Linq;
  using Alphaleonis.Win32.Filesystem;
  using CoreAssets.AppManager.Mats.DataProviders;
  using CoreAssets.AppManager.Mats.DataProviders.SPL.API;
  using CoreAssets.AppManager.Mats.Reporting;
  using CoreAssets.AppManager.Mats.Reporting.API;
  using CoreAssets.AppManager.Mats.Reporting.Model;
  using CoreAssets.AppManager.Mats.Solver;
  using CoreAssets.AppManager.Mats.StorageModel;
  using CoreAssets.GUI.Framework.IO;
  using CoreAssets.GUI.Framework.UndoRedo.API;
  using CoreAssets.Infrastructure;
  using CoreAssets.Infrastructure.Helpers;
  using CoreAssets.Localizer;
  using CoreAssets.Logger;
  using CoreAssets.Storage;
  using CoreAssets.Storage.File.Input;
  using CoreAssets.Storage.Input;
  using CoreAssets.Units;
  using API;
  using Products.Mats.ViewModels.Reporting.API;
  using CoreAssets.AppManager.Mats.Core;
  using FluentValidation.Results;
  using CoreAssets.AppManager.Mats.Geometry.Meshing;
  using CoreAssets.Infrastructure.Extensions;
  using CoreAssets.Infrastructure.FileExtensions;
  using Core.Services;
  using Editor.Execute.SolverProcessingWindow;
  using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
  using MeldaZa.Products.Mats.Model;
  using MeldaZa.Products.Mats.Storage;
  using MeldaZa.Products.Mats.Storage.API;
  using ReportHelpers;
  using Io;
  using StorageContracts;

  /// <summary>
  /// Implements the storage callback interfaces so that this instance can be handed to the project
  /// loaders it creates.
  /// </summary>
  internal sealed class CommandlineExecutor : IMatsStorageCallback, IStorageCallback, ICommandlineExecutor {
    private readonly IReporterDataProvider reporterDataProvider;
    private readonly ISolverResultsService solverResultsService;
    private readonly ILogger logger;
    private readonly IMatsReportingApplicationContext applicationContext;
    private readonly IMatsReporterSettingsManager reporterSettingsManager;
    private readonly IFileSystemService fileSystem;
    private readonly IApplicationFacade applicationFacade;
    private readonly ISettingsManager settingsManager;
    private readonly IStorageModelConverter storageModelConverter;
    private readonly IProjectContext project;
    private readonly IUndoManager undoManager;
    private readonly IUserDefaultUnitsHelper userDefaultUnitsHelper;
    private readonly IMatsLimits matsLimits;
    private readonly ISystemInfoService systemInfoService;
    /// <summary>
    /// Set by the unsupported-input callbacks while a loader runs; LoadProject treats the load as
    /// failed whenever it is true.
    /// </summary>
    private bool readError;

    public LegacyModelImportOptions LegacyImportOptions { get; } = new LegacyModelImportOptions {
      StructuralGridOnlyForColumns = true,
      LargeNumberOfElementsThreshold = int.MaxValue
    };

    public CommandlineExecutor(IReporterDataProvider reporterDataProvider, ISolverResultsService solverResultsService, ILogger logger, IMatsReportingApplicationContext applicationContext, IMatsReporterSettingsManager reporterSettingsManager, IFileSystemService fileSystem, IApplicationFacade applicationFacade, ISettingsManager settingsManager, IStorageModelConverter storageModelConverter, IProjectContext project, IUndoManager undoManager, IUserDefaultUnitsHelper userDefaultUnitsHelper, IMatsLimits matsLimits, ISystemInfoService systemInfoService) {
      this.reporterDataProvider = reporterDataProvider;
      this.solverResultsService = solverResultsService;
      this.logger = logger;
      this.applicationContext = applicationContext;
      this.reporterSettingsManager = reporterSettingsManager;
      this.fileSystem = fileSystem;
      this.applicationFacade = applicationFacade;
      this.settingsManager = settingsManager;
      this.storageModelConverter = storageModelConverter;
      this.project = project;
      this.undoManager = undoManager;
      this.userDefaultUnitsHelper = userDefaultUnitsHelper;
      this.matsLimits = matsLimits;
      this.systemInfoService = systemInfoService;
    }

    /// <summary>
    /// Undo tracking is switched off for the whole run and is not restored here. Only
    /// AnalyticalModelException is caught and printed; any other exception leaves this method.
    /// </summary>
    public void Execute(CommandLineParameters parameters) {
      undoManager.IsEnabled = false;
      try {
        if (parameters.XmlTestRequested) {
          LegacyImportOptions.LargeNumberOfElementsThreshold = int.MaxValue;
        }

        // Paths must be normalized first, because RunSolver and the report writers read InputPath,
        // OutputPath and the report paths in the form set here.
        PreprocessParamters(parameters);
        if (RunSolver(parameters)) {
          GenerateReports(parameters);
        }
      } catch (AnalyticalModelException ex) {
        ConsoleFeedback.Error(ex.Message, writeLine: true);
      }
    }

    /// <summary>
    /// After preprocessing, TxtReportPath is always set. Each other report path is null unless it
    /// was given or requested, so a path is present only for those formats.
    /// </summary>
    private void GenerateReports(CommandLineParameters parameters) {
      MatsDocumentContentOptions options = PrepareReporterData(parameters);
      ConsoleFeedback.Info(Strings.StringGeneratingReports.Dots(), writeLine: true);
      new MatsReportGenerator(reporterSettingsManager, fileSystem).Generate(applicationContext.Model, new ReportSettings {
        CsvReportPath = parameters.CsvReport,
        DocReportPath = parameters.WordReport,
        PdfReportPath = parameters.PdfReport,
        TxtReportPath = parameters.OutputPath,
        UseSimpleExcelSheetName = false,
        XlsReportPath = parameters.ExcelReport,
        RenderXmlTestTags = parameters.XmlTestRequested
      }, options);
      ConsoleFeedback.Info(Strings.StringDone, writeLine: true);
    }

    private MatsDocumentContentOptions PrepareReporterData(CommandLineParameters parameters) {
      ConsoleFeedback.Info(Strings.StringPreparingDataForReporting.Dots(), writeLine: true);
      // True only when at least one reporter setting is selected and a Word or PDF path is
      // present; for example, selected settings with only a CSV path give false.
      bool enableWordResultsOptionsFix = settingsManager.ReporterSettings.AnySelected() && (!string.IsNullOrWhiteSpace(parameters.WordReport) || !string.IsNullOrWhiteSpace(parameters.PdfReport));
      // The storage input saved by PrepareSolverInput is converted and installed in the project
      // before the reporter data provider prepares that same input.
      MatsModel convertedModel = storageModelConverter.Convert(solverResultsService.Input);
      project.SetModel(convertedModel, false);
      reporterDataProvider.PrepareModelForReporter(solverResultsService.Input, enableWordResultsOptionsFix);
      // The report records the input file as an absolute path.
      applicationContext.Model.GeneralInfo.FileName = Path.GetFullPath(parameters.InputPath);
      // Element and node ranges start at 1. In XML test mode they cover every element and the
      // highest joint id. Otherwise they are capped by the reporter settings: for example, 5000
      // elements with a cap of 1000 give ElementTo 1000. Node bounds use the largest JointId, not
      // the number of joints.
      applicationContext.Model.ReporterLimits.ElementFrom = 1;
      applicationContext.Model.ReporterLimits.NodesFrom = 1;
      if (parameters.XmlTestRequested) {
        applicationContext.Model.ReporterLimits.ElementTo = solverResultsService.AnalyticalModel.GetOrderedElements().Count();
        applicationContext.Model.ReporterLimits.NodesTo = solverResultsService.AnalyticalModel.Joints.Max((MeshJoint item) => item.JointId);
      } else {
        applicationContext.Model.ReporterLimits.ElementTo = Math.Min(solverResultsService.AnalyticalModel.GetOrderedElements().Count(), reporterSettingsManager.CommandlineReportMaxNumberOfElements);
        applicationContext.Model.ReporterLimits.NodesTo = Math.Min(solverResultsService.AnalyticalModel.Joints.Max((MeshJoint item) => item.JointId), reporterSettingsManager.CommandlineReportMaxNumberOfNodes);
      }

      var options = new MatsDocumentContentOptions();
      var helper = new DocumentContentOptionsHelper(options, applicationContext.Model);
      var counter = 0;
      // Each screenshot gets an option tied to options.Screenshoots, named with a counter that
      // starts at zero: SP_SCR_B_0, SP_SCR_B_1 and so on. The created objects are not stored here.
      applicationContext.Model.Screenshots.ForEach((ReporterImageData item) => new MatsScreenshotOption(item, options.Screenshoots, $"SP_SCR_B_{counter++}"));
      // Load combination children are reset before the options are applied. Solver messages are
      // then removed from the results and their option is disabled.
      helper.ResetLoadCombinationChildren();
      helper.ApplyOptions();
      options.RemoveSolverMessagesFromResults();
      options.ResultsSolverMessages.IsEnabled = false;
      return options;
    }

    /// <summary>
    /// Chooses a loader from the file extension, compared without its leading dot and ignoring
    /// case. It returns null for a path with no extension or with any other extension.
    /// </summary>
    private IProjectLoader CreateProjectLoader(string path) {
      string value = Path.GetExtension(path);
      if (string.IsNullOrWhiteSpace(value)) {
        return null;
      }

      value = value.Substring(1);
      if (string.Equals(value, MatsFileExtensionsHelper.LegacyMats8Extension, StringComparison.OrdinalIgnoreCase)) {
        // The legacy loader takes the opened stream directly, while the current-format loader
        // wraps it in an input storage provider. Both receive this instance as their callback.
        return new LegacyProjectLoader(applicationFacade.StorageFacade, this, fileSystem.OpenRead(path));
      }

      if (string.Equals(value, MatsFileExtensionsHelper.CurrentMatsExtension, StringComparison.OrdinalIgnoreCase)) {
        return new DefaultProjectLoader(applicationFacade.StorageFacade, this, new FileInputStorageProvider(fileSystem.OpenRead(path)));
      }

      return null;
    }

    /// <summary>
    /// Returns null for a blank path without printing anything. A null loader, a null or invalid
    /// result, or a callback that set readError each print one read error and return null.
    /// </summary>
    private MainStorageModel LoadProject(string path) {
      if (string.IsNullOrWhiteSpace(path)) {
        return null;
      }
      // The using statement accepts a null loader, and ?. then gives a null result. When a loader
      // exists, it is disposed on every path out.
      using (var createProjectLoader = CreateProjectLoader(path)) {
        var result = createProjectLoader?.Load();
        if (!readError && result != null && result.IsValid)
          return result.MainStorageModel;

        ConsoleFeedback.Error(Strings.StringFailedToReadInputFile.Dots(), writeLine: true);
        return null;
      }
    }

    /// <summary>
    /// Returns true only when solver results were processed. With UseExistingSolverResults, output
    /// already on disk is tried first. If none is found or processing fails, the solver input is
    /// written, the solver runs and the results are processed again.
    /// </summary>
    private bool RunSolver(CommandLineParameters parameters) {
      if (!PrepareSolverInput(parameters, out MainStorageModel originalModel, out MainStorageModel referenceModel, out AnalyticalModel solverAnalyticalModel)) {
        return false;
      }
      bool solverResultsFound = false;
      if (parameters.UseExistingSolverResults) {
        ConsoleFeedback.Info(Strings.StringAttemptingToUseExistingSolverResults.Dots(), writeLine: true);
        // The assignment sets the flag and picks the printed message at once; when it is true the
        // solver is not run.
        ConsoleFeedback.Info((solverResultsFound = ProcessSolverResults(parameters, solverAnalyticalModel, originalModel, referenceModel)) ? Strings.StringSolverResultsFound.Dot() : Strings.StringSolverResultsNotFound.Dot(), writeLine: true);
      }
      if (!solverResultsFound) {
        ConsoleFeedback.Info(Strings.StringPreparingSolverInputFile.Dots(), writeLine: true);
        string inputFile = ModelSolver.PrepareSolverInput(parameters.InputPath, referenceModel, originalModel, solverAnalyticalModel, System.Threading.CancellationToken.None);
        ConsoleFeedback.Info(Strings.StringExecutingSolver.Dots(), writeLine: true);
        // The solver process runs in 32-bit mode when the setting asks for it or the processor is
        // reported as AMD. No cancellation is possible, because both tokens are None.
        var solver = new SolverProcessRunner(inputFile, System.Threading.CancellationToken.None, settingsManager.Force32BitSolver || systemInfoService.IsAMDProcessor());
        solver.RunSolver();
        ConsoleFeedback.Info(Strings.StringSolverExecutionFinishedProcessingResults.Dots(), writeLine: true);
        if (solverResultsFound = ProcessSolverResults(parameters, solverAnalyticalModel, originalModel, referenceModel)) {
          ConsoleFeedback.Info(Strings.StringSolverResultsProcessedSuccessfully.Dot(), writeLine: true);
        } else {
          ConsoleFeedback.Error(Strings.StringSolverResultsNotProcessed.Dot(), writeLine: true);
        }
      }

      return solverResultsFound;
    }

    /// <summary>
    /// The out values start as null, so every early false return leaves them defined; originalModel
    /// is whatever LoadProject returned. The steps run in order: load, unit change for legacy
    /// input, storage validation, test precision overrides, storage preparation, analytical model
    /// build and validation, then unit conversion.
    /// </summary>
    private bool PrepareSolverInput(CommandLineParameters parameters, out MainStorageModel originalModel, out MainStorageModel referenceModel, out AnalyticalModel solverAnalyticalModel) {
      referenceModel = null;
      solverAnalyticalModel = null;
      ConsoleFeedback.Info(string.Format(Strings.StringReadingInputFile0, parameters.InputPath).Dots(), writeLine: true);
      originalModel = LoadProject(parameters.InputPath);
      if (originalModel == null) {
        return false;
      }
      // Only input paths that end with the legacy extension, compared case-sensitively, are
      // switched to the user's default units.
      if (parameters.InputPath.EndsWith(MatsFileExtensionsHelper.LegacyMats8Extension)) {
        originalModel = userDefaultUnitsHelper.ChangeToDefaultUnits(originalModel);
      }

      StorageModelValidator storageModelValidator = new StorageModelValidator(matsLimits);
      ValidationResult validationResult = storageModelValidator.Validate(originalModel);
      if (!validationResult.IsValid) {
        ConsoleFeedback.Error(Strings.StringModelValidationFailed.Dot(), writeLine: true);
        // Each failed rule is printed on its own tab-indented line before returning false.
        validationResult.Errors.ForEachItem(delegate (ValidationFailure error) {
          ConsoleFeedback.Error("\t" + error.ErrorMessage, writeLine: true);
        });
        return false;
      }
      // In XML test mode, input ending in ma8, in any case, gets fixed displacement precisions: 4
      // for US customary and 2 for SI metric.
      if (parameters.XmlTestRequested && parameters.InputPath.EndsWith("ma8", System.StringComparison.OrdinalIgnoreCase)) {
        originalModel.USCustomaryModelAttributes.DisplacementTranslation.Precision = 4;
        originalModel.SIMetricModelAttributes.DisplacementTranslation.Precision = 2;
      }

      ConsoleFeedback.Info(Strings.StringPreparingSolverModel.Dots(), writeLine: true);
      // Produces the reference model and the solver length and force units that the units
      // converter uses below. The service then receives the original model as Input, which
      // PrepareReporterData reads later.
      ModelSolver.PrepareStorageModel(originalModel, out referenceModel, out LengthUnit solverLengthUnitOut, out LengthUnit solverForceUnitOut);
      solverResultsService.Input = originalModel;
      ConsoleFeedback.Info(Strings.StringPreparingAnalyticalModel.Dots(), writeLine: true);
      // The analytical model is built from the original storage model and validated against it. On
      // failure the whole validation result is printed as one error.
      AnalyticalModel analyticalModel = ModelSolver.CalculateAnalyticalModel(originalModel, CoreAssets.Infrastructure.DefaultCancellationToken.None);
      AnalyticalModelValidator analyticalModelValidator = new AnalyticalModelValidator(originalModel);
      validationResult = analyticalModelValidator.Validate(analyticalModel);
      if (!validationResult.IsValid) {
        ConsoleFeedback.Error(validationResult.ToString(), writeLine: true);
        return false;
      }

      // The solver gets the unit-converted analytical model through the out value. The service
      // keeps the unconverted one, which PrepareReporterData uses for element and joint counts.
      AnalyticalModelUnitsConverter analyticalModelUnitsConverter = new AnalyticalModelUnitsConverter(solverLengthUnitOut, solverForceUnitOut);
      solverAnalyticalModel = analyticalModelUnitsConverter.Convert(analyticalModel);
      solverResultsService.AnalyticalModel = analyticalModel;
      return true;
    }

    private bool ProcessSolverResults(CommandLineParameters parameters, AnalyticalModel solverAnalyticalModel, MainStorageModel originalModel, MainStorageModel referenceModel) {
      // Without a design execution file for the input path, this returns false and leaves the
      // service unchanged. This is how RunSolver sees that no existing results are available.
      var fileAdapter = SolverFileProvider.FromPath(logger, parameters.InputPath);
      if (!fileAdapter.FileExists(SolverFileKind.DesignExecution))
        return false;

      SolverInterop solverInterop = new SolverInterop(fileAdapter);
      CoreAssets.AppManager.Mats.Solver.Results.SolverResultsModel solverResultsModel = new CoreAssets.AppManager.Mats.Solver.Results.SolverResultsModel();
      bool processed = solverInterop.Solve(solverAnalyticalModel, originalModel, referenceModel, solverResultsModel, true);
      // Results are stored even when processing failed, but Interop is only replaced on success;
      // on failure its streams are released.
      solverResultsService.Results = solverResultsModel;
      if (processed) {
        solverResultsService.Interop = solverInterop;
      } else {
        solverInterop.ReleaseStreams();
      }

      return processed;
    }

    /// <summary>
    /// Normalizes one report path. A given value has one leading and one trailing double quote
    /// removed, so "C:\out\r.pdf" becomes C:\out\r.pdf, and is otherwise kept as written. With no
    /// value, a requested report gets the base path with its extension replaced, made absolute;
    /// otherwise the result is null.
    /// </summary>
    private string PreprocessReportTypeOption(string inputPath, string currentValue, bool requested, string extension) {
      if (!string.IsNullOrWhiteSpace(currentValue)) {
        if (currentValue.StartsWith(@"""")) {
          currentValue = currentValue.Substring(1);
        }

        if (currentValue.EndsWith(@"""")) {
          currentValue = currentValue.Substring(0, currentValue.Length - 1);
        }

        return currentValue;
      }

      if (requested) {
        return Path.GetFullPath(Path.ChangeExtension(inputPath, extension));
      }

      return null;
    }

    /// <summary>
    /// OutputPath is resolved first with requested set to true, so it is never null afterwards, and
    /// the other defaults derive from it. For example, input C:\work\beam.in with no output or CSV
    /// path but CSV requested gives C:\work\beam.txt and C:\work\beam.csv.
    /// </summary>
    private void PreprocessParamters(CommandLineParameters parameters) {
      ConsoleFeedback.Info(Strings.StringProcessingArguments.Dots(), writeLine: true);
      parameters.InputPath = Path.GetFullPath(parameters.InputPath);
      parameters.OutputPath = PreprocessReportTypeOption(parameters.InputPath, parameters.OutputPath, true, "txt");
      parameters.CsvReport = PreprocessReportTypeOption(parameters.OutputPath, parameters.CsvReport, parameters.CsvReportRequested, "csv");
      parameters.PdfReport = PreprocessReportTypeOption(parameters.OutputPath, parameters.PdfReport, parameters.PdfReportRequested, "pdf");
      parameters.WordReport = PreprocessReportTypeOption(parameters.OutputPath, parameters.WordReport, parameters.WordReportRequested, "docx");
      parameters.ExcelReport = PreprocessReportTypeOption(parameters.OutputPath, parameters.ExcelReport, parameters.ExcelReportRequested, "xlsx");
    }

    /// <summary>
    /// Both unsupported-input callbacks print an error and set readError, which makes LoadProject
    /// fail once the loader returns.
    /// </summary>
    void IMatsStorageCallback.ReportUnsupportedInputProjectCreatedWithNewerMats() {
      string text = Strings.StringTheInputProjectIsNotSupported.Dot(writeLine: true) + System.Environment.NewLine;
      text += Strings.StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsWithDisabledBackwardAndForwardCompatibilityMode.Dot();
      ConsoleFeedback.Error(text, writeLine: true);
      readError = true;
    }

    void IMatsStorageCallback.ReportUnsupportedInputFileNoDataFound() {
      string text = Strings.StringTheInputProjectIsNotSupported.Dot(writeLine: true) + System.Environment.NewLine;
      text += Strings.StringNoValidInputDataFound.Dot();
      ConsoleFeedback.Error(text, writeLine: true);
      readError = true;
    }

    /// <summary>
    /// Newer file versions only produce a warning; loading continues and readError is left
    /// unchanged.
    /// </summary>
    void IMatsStorageCallback.InformOpenInputFileWithNewerFileVersions() {
      string message = Strings.StringTheInputProjectHasBeenCreatedWithANewerVersionOfSpMatsAndMayContainFeaturesNotAvailableInThisVersionOfSpMats.Dot();
      ConsoleFeedback.Warn(message, writeLine: true);
    }

    /// <summary>
    /// Returns null as the overwrite confirmation on every call.
    /// </summary>
    OverwriteConfirmation IMatsStorageCallback.ConfirmOverwriteOfInputProjectCreatedWithNewerMatsVersion(IInputStorageProvider currentInputStorageProvider) {
      return null;
    }
  }
}
