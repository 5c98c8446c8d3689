/*
 * Runs the solver in the background and reports each stage through SolverProgress events. Solve
 * resets the reports and the stored results, then starts Processing on a task. Processing converts
 * the project into a storage model and a US customary clone, then builds an analytical model and
 * writes a solver input file. It runs the solver through SolverProcessRunner, collecting its
 * messages, and reads the results through a solver interop into the results service. Cancel
 * signals the shared token source, which every stage checks.
 */
using App.Factories;
using Io;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow
{
	internal sealed class ModelSolver
	{
		private readonly MatsModel model;
		private readonly IViewModelServices services;
		private readonly IProjectChangesTracker projectChangesTracker;
		private readonly ISolverResultsService solverResultsService;
		/// <summary>
		/// Created anew by each Solve; Processing reads its token and Cancel signals it.
		/// </summary>
		private CancellationTokenSource cancelSource;
		/// <summary>
		/// Unfiltered copy of every solver message; it decides whether the processing-results line
		/// is added, while AnalysisReport holds the filtered text sent in progress events.
		/// </summary>
		private string fullAnalysisReport;

		/// <summary>
		/// Applied to each incoming solver message before it is added to AnalysisReport.
		/// </summary>
		private readonly SolverMessagesFilter messagesFilter = new();

		/// <summary>
		/// model, services and projectChangesTracker must be non-null; solverResultsService is
		/// stored as given.
		/// </summary>
		public ModelSolver(MatsModel model, IViewModelServices services, IProjectChangesTracker projectChangesTracker, ISolverResultsService solverResultsService)
		{
			this.model = model ?? throw new ArgumentNullException(nameof(model));
			this.services = services ?? throw new ArgumentNullException(nameof(services));
			this.projectChangesTracker = projectChangesTracker ?? throw new ArgumentNullException(nameof(projectChangesTracker));
			this.solverResultsService = solverResultsService;
		}

		/// <summary>
		/// Raised from the code running Processing, which Solve starts with Task.Factory.StartNew,
		/// so handlers may run off the caller's thread.
		/// </summary>
		public event EventHandler<SolverProcessingProgress> SolverProgress;

		public string AnalysisReport { get; private set; }

		/// <summary>
		/// Set by Cancel at once, even before the background task notices the token; Solve resets
		/// it.
		/// </summary>
		public bool Cancelled { get; private set; }

		public void Solve()
		{
			this.AnalysisReport = string.Empty;
			this.fullAnalysisReport = string.Empty;
			this.Cancelled = false;
			solverResultsService.Clear();

			this.cancelSource = new CancellationTokenSource();
			// Because the token is also passed to StartNew, a cancel before the task starts keeps
			// Processing from running at all, and then no Cancelled progress event or completion
			// message is raised.
			Task.Factory.StartNew(this.Processing, this.cancelSource.Token);
		}

		public void Cancel()
		{
			// The null-conditional covers Cancel being called before any Solve.
			this.cancelSource?.Cancel();
			this.Cancelled = true;
		}

		/// <summary>
		/// Overload that discards the two dimension units.
		/// </summary>
		public void PrepareStorageModel(out MainStorageModel originalModel, out MainStorageModel referenceModel)
		{
			this.PrepareStorageModel(out originalModel, out referenceModel, out _, out _);
		}

		/// <summary>
		/// Clones the storage model and converts only the clone to US customary units. It returns
		/// the length unit of those settings as the new unit, and as the current unit the length
		/// unit from the model's own unit-system settings combined with its stored attributes.
		/// </summary>
		public static void PrepareStorageModel(MainStorageModel originalModel, out MainStorageModel referenceModel,
			out LengthUnit currentDimensionUnit, out LengthUnit newDimensionUnit)
		{
			referenceModel = originalModel.Clone();
			var unitsConverter = new MatsProjectUnitsConverter();
			var localizationFacade = new LocalizationFacadeImpl();

			var referenceUC = localizationFacade.GetUnitSystemSettings(UnitSystem.USCustomary);
			var referenceAttr = new MatsModelAttributes();
			referenceAttr.LoadAttributes(referenceUC);
			var referenceUnits = StorageConversionHelper.Convert(referenceAttr);

			referenceModel = unitsConverter.Convert(referenceModel, UnitSystem.USCustomary, referenceUnits);
			newDimensionUnit = (LengthUnit)referenceUC.GeometryDimension.UnitCode;

			var currentUC = localizationFacade.GetUnitSystemSettings(originalModel.ModelInfo.UnitSystem);
			var attributes = new MatsModelAttributes();
			attributes.LoadAttributes(currentUC);
			// The model's stored attributes are loaded after the unit-system defaults, so the
			// selected unit read below comes from the model.
			attributes.LoadFrom(originalModel.ModelAttributes);
			currentDimensionUnit = (LengthUnit)attributes.GeometryDimension.SelectedUnit.UnitCode;
		}

		public void PrepareStorageModel(out MainStorageModel originalModel, out MainStorageModel referenceModel,
			out LengthUnit currentDimensionUnit, out LengthUnit newDimensionUnit)
		{
			originalModel = this.services.StorageModelConverter.Convert(this.model);
			PrepareStorageModel(originalModel, out referenceModel, out currentDimensionUnit, out newDimensionUnit);
		}

		/// <summary>
		/// Returns null if cancellation is requested after the mesh parameters are built; otherwise
		/// it generates the analytical model from those parameters.
		/// </summary>
		public static AnalyticalModel CalculateAnalyticalModel(MainStorageModel storageModel, ICancellationToken token)
		{
			var gridGeneratorParams = AnalyticalModelGenerator.BuildMeshParameters(storageModel, token);
			if (token.IsCancellationRequested)
			{
				return null;
			}

			var generator = new AnalyticalModelGenerator();
			return generator.Generate(gridGeneratorParams);
		}

		private void Processing()
		{
			CancellationToken cancelToken = this.cancelSource.Token;
			// Checkpoints are logged at debug level in finally, whether the run succeeds, fails or
			// is cancelled.
			var benchmark = new Benchmark("Solver: " + projectChangesTracker.CurrentlyLoadedFilePath);
			// Declared outside try so the catch blocks can release whatever was acquired before
			// the exception.
			SolverInterop solver = null;
			ISolverFileProvider fileProvider = null;
			try
			{
				fileProvider = SolverFileProvider.FromPath(this.services.Logger, this.ProvideProjectFilePath());

				// set solver state to NotSolved to be able to cancel solver execution without DeleteTempFiles on reference line
				// in reset results.
				this.solverResultsService.State = SolverStateEnum.NotSolved;

				this.RaiseSolverProgress(SolverProcessingState.CalculatingAnalyticalModel);
				benchmark.AddCheckpoint("Prepare model for solver");

				this.PrepareStorageModel(out var originalModel, out var clonedModel, out var currentDimensionUnit, out var newDimensionUnit);
				// The results service gets the unconverted model as input, while the solver input
				// is written from the US customary clone.
				solverResultsService.Input = originalModel;

				AnalyticalModel analyticalOriginalModel = CalculateAnalyticalModel(originalModel, new DefaultCancellationToken(cancelToken));

				// Rescales the analytical model from the model's current length unit to the
				// reference unit, so that it matches the converted clone.
				var unitsConverter = new AnalyticalModelUnitsConverter(currentDimensionUnit, newDimensionUnit);
				AnalyticalModel analyticalReferenceModel = unitsConverter.Convert(analyticalOriginalModel);

				benchmark.AddCheckpoint("Calculated analytical model.");
				solverResultsService.AnalyticalModel = analyticalOriginalModel;

				cancelToken.ThrowIfCancellationRequested();

				this.RaiseSolverProgress(SolverProcessingState.PreparingSolverInput);
				// On cancellation during conversion this returns an empty path; the
				// ThrowIfCancellationRequested below then takes the Cancelled path before that
				// path is used.
				string solverInputFilePath = this.PrepareSolverInput(clonedModel, originalModel, analyticalReferenceModel, cancelToken);
				benchmark.AddCheckpoint("Prepare solver input file");
				cancelToken.ThrowIfCancellationRequested();

				this.RaiseSolverProgress(SolverProcessingState.SolverProcessing, this.AnalysisReport);
				// Returns when the solver run ends; during the run, messages arrive through
				// OnSolverMessageReceived and grow both reports.
				this.ExecuteAnalysis(solverInputFilePath, cancelToken);
				benchmark.AddCheckpoint("Execute analysis");
				cancelToken.ThrowIfCancellationRequested();

				// A timestamped processing-results line is added only when the full output is
				// non-empty, has no "Solution Error" in any letter case and has no "dRAM:" in
				// exact case.
				if (!string.IsNullOrWhiteSpace(this.fullAnalysisReport) &&
					this.fullAnalysisReport.IndexOf("Solution Error", StringComparison.OrdinalIgnoreCase) < 0 &&
					this.fullAnalysisReport.IndexOf("dRAM:", StringComparison.Ordinal) < 0)
				{
					string dots = Environment.NewLine + DateTime.Now.ToString("HH:mm:ss").Space() + Strings.StringProcessingResults.Dots() + Environment.NewLine;
					// The shown report is trimmed before the line is added; the full report is not
					// trimmed.
					this.AnalysisReport = (this.AnalysisReport ?? string.Empty).Trim() + dots;
					this.fullAnalysisReport += dots;
				}

				this.RaiseSolverProgress(SolverProcessingState.ProcessingSolverResults, this.AnalysisReport);

				solver = new SolverInterop(fileProvider);
				var results = new SolverResultsModel();
				bool success = solver.Solve(analyticalReferenceModel, originalModel, clonedModel, results, true);
				benchmark.AddCheckpoint("Process solver results");

				solverResultsService.Results = results;

				// The interop is kept only after a successful solve. On failure the results are
				// still stored, the solver streams and the file provider are released, and the
				// state becomes NotSolved.
				if (success)
				{
					solverResultsService.Interop = solver;
				}
				else
				{
					solver.ReleaseStreams();
					solver = null;
					fileProvider.Dispose();
					fileProvider = null;
				}

				solverResultsService.State = success ? SolverStateEnum.Solved : SolverStateEnum.NotSolved;
				this.RaiseSolverProgress(SolverProcessingState.Done, this.AnalysisReport);
			}
			catch (OperationCanceledException)
			{
				// Both exception paths release the solver streams and the file provider. The success
				// path hands the interop over to the results service instead.
				solver?.ReleaseStreams();
				fileProvider?.Dispose();
				// The Cancelled event carries the report collected up to that point.
				this.RaiseSolverProgress(SolverProcessingState.Cancelled, this.AnalysisReport);
			}
			catch (Exception exc)
			{
				solver?.ReleaseStreams();
				fileProvider?.Dispose();
				// On error the progress event carries the exception text instead of the solver
				// report.
				this.RaiseSolverProgress(SolverProcessingState.Error, exc.ToString());
			}
			finally
			{
				// Sent after every outcome that reaches the try, including cancellation and
				// errors.
				this.services.MessageBus.NotifySolverProcessingCompleted();
				this.services.Logger.Log(LoggingLevel.Debug, () => benchmark.ToString());
			}
		}

		public string PrepareSolverInput(MainStorageModel storageModel, MainStorageModel originalStorageModel, AnalyticalModel analyticalModel, CancellationToken token)
		{
			return PrepareSolverInput(this.ProvideProjectFilePath(), storageModel, originalStorageModel, analyticalModel, token);
		}

		/// <summary>
		/// Returns an empty string when cancellation is requested after conversion; otherwise it
		/// returns the path from WriteInputFile.
		/// </summary>
		public static string PrepareSolverInput(string projectFilePath, MainStorageModel storageModel, MainStorageModel originalStorageModel, AnalyticalModel analyticalModel, CancellationToken token)
		{
			var inputFileConverter = new StorageModelToSolverInputConverter(projectFilePath, token);
			var solverInput = inputFileConverter.Convert(storageModel, originalStorageModel, analyticalModel);
			if (token.IsCancellationRequested)
			{
				return string.Empty;
			}

			//Create Solver Input File 
			var inputFileWriter = new SolverInputWriter(solverInput);
			return inputFileWriter.WriteInputFile();
		}

		private void ExecuteAnalysis(string inputfilePath, CancellationToken cancelToken)
		{
			// The 32-bit solver is chosen when the setting forces it or the system reports an AMD
			// processor.
			var analysisModelExecuter = new SolverProcessRunner(inputfilePath, cancelToken, this.services.SettingsManager.Force32BitSolver || this.services.SystemInfo.IsAMDProcessor());
			// The handler is attached before RunSolver so that messages from the start of the run
			// reach the reports.
			analysisModelExecuter.MessageReceived += (sender, msg) => this.OnSolverMessageReceived(msg);
			analysisModelExecuter.RunSolver();
		}

		private string ProvideProjectFilePath()
		{
			return projectChangesTracker.CurrentlyLoadedFilePath;
		}

		/// <summary>
		/// Adds the raw message to the full report and the filtered message to the shown report,
		/// then sends the whole shown report in a progress event. A message that the filter reduces
		/// to empty still adds a blank line.
		/// </summary>
		private void OnSolverMessageReceived(string solverMessage)
		{
			this.fullAnalysisReport += solverMessage + Environment.NewLine;
			solverMessage = this.messagesFilter.Process(solverMessage);
			this.AnalysisReport += solverMessage + Environment.NewLine;
			this.RaiseSolverProgress(SolverProcessingState.SolverProcessing, this.AnalysisReport);
		}

		/// <summary>
		/// The empty default serves the stages that have no solver output yet.
		/// </summary>
		private void RaiseSolverProgress(SolverProcessingState state, string analysisReport = "")
		{
			var progress = new SolverProcessingProgress
			{
				ProcessingState = state,
				AnalysisReport = analysisReport
			};

			this.SolverProgress?.Invoke(this, progress);
		}
	}
}
