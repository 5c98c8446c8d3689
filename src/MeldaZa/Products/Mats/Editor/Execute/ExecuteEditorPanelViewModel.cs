/*
 * Edits the solver and meshing parameters of the loaded project and starts a solve from the
 * Execute panel. Most parameters are mirrored in backing fields. ProjectModelChanged refreshes
 * those fields from the model, and the setters validate a new value, then write it back as an
 * undoable model edit. Mesh statistics are display strings set from outside this class and reset
 * to "---" whenever the model changes. The shared disableResettingStatisticsOnModelChange flag
 * keeps this class's own edits from triggering that reset. UpdateAnalyticalModel regenerates the
 * mesh through the Execute-scope viewport's mesher, and ExecuteExecuteCommand validates, meshes if
 * needed, and then opens the solver window.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using FluentValidation.Results;
using Telerik.Windows.Controls;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.Products.Mats.Editor.Execute
{
	internal sealed class ExecuteEditorPanelViewModel :
		MatsViewModelBase<IExecuteEditorPanelView>,
		INotifyPropertyChanged,
		IExecuteEditorPanelViewModel
	{
		#region Fields

		/// <summary>
		/// The backing fields below mirror the project's solver parameters. ProjectModelChanged
		/// assigns them directly, so loading a model creates no undo entries and skips validation.
		/// </summary>
		private int maxNumberOfIterations;
		private double maxAllowedServiceDisplacement;
		private double minSoilContactAreaRatio;
		private double minActiveSpringsAndPilesRatio;
		private double matUpliftDisplacementThreshold;
		private ComputeRequiredReinforcementBasedOn reinforcementMethod;
		private double maxAllowedAspectRatio;
		/// <summary>
		/// Statistics text shown in the panel. "---" after a reset, which the two Is...Exceeded
		/// properties read as zero.
		/// </summary>
		private string numberOfElements;
		private string minElementSize;
		private string maxAspectRatio;
		private string maxElementSize;
		private int circleSegments;
		private readonly ISolverProcessingWindowViewModel solverProcessingWindow;
		private readonly IReportAvailabilityChecker reportAvailabilityChecker;
		private readonly ISolverResultsService solverResults;
		private readonly IReporterRunner reporterRunner;
		private readonly IMatsLimits matsLimits;
		private readonly IUndoManagerScopeService undoManagerScopeService;
		/// <summary>
		/// Built once from the limits service and used only when the Execute command runs.
		/// </summary>
		private readonly StorageModelValidator storageModelValidator;
		/// <summary>
		/// True only while DisableResettingStatistics runs an edit, so the undo-stack and
		/// outdated-mesh handlers ignore changes this class makes itself.
		/// </summary>
		private bool disableResettingStatisticsOnModelChange;

		#endregion // Fields

		#region Constructors

		public ExecuteEditorPanelViewModel(
			Lazy<IExecuteEditorPanelView> view,
			IViewModelServices services,
			IDisplayOptionsViewModelFactory displayOptionsViewModelFactory,
			ISolverProcessingWindowViewModel solverProcessingWindow,
			IReportAvailabilityChecker reportAvailabilityChecker,
			ISolverResultsService solverResults,
			IExecuteEditorScopeToolbarManager toolbar,
			IReporterRunner reporterRunner,
			IMatsLimits matsLimits,
			IUndoManagerScopeService undoManagerScopeService) : base(view, services)
		{
			// Only this factory is checked here because it is used right away to build
			// DisplayOptionsPopup.
			if (displayOptionsViewModelFactory == null)
			{
				throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));
			}

			ExecuteCommand = new DelegateCommand(ExecuteExecuteCommand, CanExecuteExecuteCommand);
			this.Toolbar = toolbar ?? throw new ArgumentNullException(nameof(toolbar));
			this.solverProcessingWindow = solverProcessingWindow ?? throw new ArgumentNullException(nameof(solverProcessingWindow));
			this.reportAvailabilityChecker = reportAvailabilityChecker;
			this.solverResults = solverResults;
			this.reporterRunner = reporterRunner;
			this.matsLimits = matsLimits;
			this.undoManagerScopeService = undoManagerScopeService;

			// Relies on matsLimits being assigned just above. Moving it before that line would
			// pass null.
			storageModelValidator = new StorageModelValidator(this.matsLimits);
			DisplayOptionsPopup = displayOptionsViewModelFactory.Create(ScopeType.Execute);
			// GetAllowedCircleSegments also reads the matsLimits field, so it must run after the
			// assignment.
			AllowedCircleSegments = GetAllowedCircleSegments();

			// These subscriptions keep the panel in step with model loads, undo-stack changes,
			// mesh staleness and overlay refresh clicks.
			this.Project.ModelChanged += ProjectModelChanged;
			Services.Viewports.ViewportOverlayCommandExecuted += Viewports_ViewportOverlayCommandExecuted;
			Services.AnalyticalModelCalculator.IsOutdatedChanged += AnalyticalModelCalculator_IsOutdatedChanged;
			Services.MessageBus.AnalyticalModelRefreshRequested += MessageBus_AnalyticalModelRefreshRequested;
			Services.UndoManager.UndoStackChanged += UndoManager_UndoStackChanged;
			Services.MessageBus.ProjectLoaded += MessageBus_ProjectLoaded;
		}

		#endregion // Constructors

		#region Public Properties

		public IExecuteEditorScopeToolbarManager Toolbar { get; }

		public DelegateCommand ExecuteCommand { get; }

		public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

		public int MaxNumberOfIterations
		{
			get
			{
				return maxNumberOfIterations;
			}
			set
			{
				// The field is set before validation so the validator sees the new value. On
				// failure the field keeps the rejected value, the model keeps the old one, and no
				// change notification is raised.
				if (maxNumberOfIterations != value)
				{
					maxNumberOfIterations = value;

					if (!ValidateProperty())
						return;

					// Wrapped so the undo-stack change from this edit does not wipe the current
					// mesh statistics. UndoAction.Run records the model write as an undoable
					// action.
					DisableResettingStatistics(() =>
					{
						UndoAction.Run(UndoManager, () =>
						{
							Project.Model.SolverParameters.MaximumNumberOfIterations = value;
						});
					});

					RaisePropertyChanged(nameof(MaxNumberOfIterations));
				}
			}
		}

		public double MaxAllowedServiceDisplacement
		{
			get
			{
				return maxAllowedServiceDisplacement;
			}
			set
			{
				// Unlike its neighbours, this setter does not call ValidateProperty, so any value
				// reaches the model.
				if (maxAllowedServiceDisplacement != value)
				{
					maxAllowedServiceDisplacement = value;
					DisableResettingStatistics(() =>
					{
						UndoAction.Run(UndoManager, () =>
						{
							Project.Model.SolverParameters.MaximumAllowedServiceDisplacement = value;
						});
					});

					RaisePropertyChanged(nameof(MaxAllowedServiceDisplacement));
				}
			}
		}

		public double MinSoilContactAreaRatio
		{
			get
			{
				return minSoilContactAreaRatio;
			}
			set
			{
				if (minSoilContactAreaRatio != value)
				{
					minSoilContactAreaRatio = value;

					if (!ValidateProperty())
						return;

					DisableResettingStatistics(() =>
					{
						UndoAction.Run(UndoManager, () =>
						{
							Project.Model.SolverParameters.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea = value;
						});
					});

					RaisePropertyChanged(nameof(MinSoilContactAreaRatio));
				}
			}
		}

		public double MinActiveSpringsAndPilesRatio
		{
			get
			{
				return minActiveSpringsAndPilesRatio;
			}
			set
			{
				if (minActiveSpringsAndPilesRatio != value)
				{
					minActiveSpringsAndPilesRatio = value;

					if (!ValidateProperty())
						return;

					DisableResettingStatistics(() =>
					{
						UndoAction.Run(UndoManager, () =>
						{
							Project.Model.SolverParameters.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles = value;
						});
					});

					RaisePropertyChanged(nameof(MinActiveSpringsAndPilesRatio));
				}
			}
		}

		public double MatUpliftDisplacementThreshold
		{
			get
			{
				return matUpliftDisplacementThreshold;
			}
			set
			{
				if (matUpliftDisplacementThreshold != value)
				{
					matUpliftDisplacementThreshold = value;
					DisableResettingStatistics(() =>
					{
						UndoAction.Run(UndoManager, () =>
						{
							Project.Model.SolverParameters.MatUpliftOccursForPositiveNodalDisplacementExceeding = value;
						});
					});

					RaisePropertyChanged(nameof(MatUpliftDisplacementThreshold));
				}
			}
		}

		public ComputeRequiredReinforcementBasedOn ReinforcementMethod
		{
			get
			{
				return reinforcementMethod;
			}
			set
			{
				if (reinforcementMethod != value)
				{
					reinforcementMethod = value;
					// The write and solverResults.Clear run in one editor edit, so results
					// computed with the previous method are dropped along with the change.
					DisableResettingStatistics(() =>
					{
						using (Services.UndoManagerScopeService
							.BeginDisableAnalyticalChangesDetectionScope(false))
						{
							Services.Editor.Edit(() =>
							{
								Project.Model.SolverParameters.ComputeRequiredReinforcementBasedOn = value;
								solverResults.Clear();
							});
						}
					});

					RaisePropertyChanged(nameof(ReinforcementMethod));
				}
			}
		}

		/// <summary>
		/// Has no backing field: it reads and writes the model's value directly, which is why
		/// ProjectModelChanged only raises a notification for it.
		/// </summary>
		public double MaxMeshSize
		{
			get
			{
				return Project.Model.SolverParameters.MaxMeshSize;
			}
			set
			{
				// The model briefly holds the new value so the validator, which reads Project, can
				// check it. The old value is restored before the real edit, so that edit starts
				// from the old value.
				var oldValue = MaxMeshSize;
				Project.Model.SolverParameters.MaxMeshSize = value;

				var isValid = ValidateProperty();
				Project.Model.SolverParameters.MaxMeshSize = oldValue;

				if (!isValid)
				{
					return;
				}

				// Changes of 0.001 or less are ignored. For example, 1.0005 after 1.0 leaves the
				// mesh, undo stack and model untouched.
				if (Math.Abs(oldValue - value) > 0.001)
				{
					// Changing the mesh size makes the current mesh obsolete, so the edit also
					// regenerates the mesh and clears solver results. For example, 2.0 to 2.5
					// differs by 0.5 and takes this path.
					using (Services.UndoManagerScopeService
						.BeginDisableAnalyticalChangesDetectionScope(false))
					{
						Services.Editor.Edit(() =>
						{
							Project.Model.SolverParameters.MaxMeshSize = value;
							UpdateAnalyticalModel(true, true);
						});
					}
				}

				// Raised even when the change was ignored, so a bound control shows the model's
				// actual value again.
				RaisePropertyChanged(nameof(MaxMeshSize));
			}
		}

		public double MaxAllowedAspectRatio
		{
			get
			{
				return maxAllowedAspectRatio;
			}
			set
			{
				if (maxAllowedAspectRatio != value)
				{
					maxAllowedAspectRatio = value;

					if (!ValidateProperty())
						return;

					DisableResettingStatistics(() =>
					{
						// Report availability checking is suspended during the edit. Only
						// viewports that show the mesh are redrawn, because only they display
						// anything that depends on this limit.
						using (Services.UndoManagerScopeService
							.BeginDisableAnalyticalChangesDetectionScope(false))
						using (reportAvailabilityChecker.Disable())
						{
							Services.Editor.Edit(() =>
							{
								Project.Model.SolverParameters.MaxAllowedAspectRatio = value;
								Services.Viewports.Viewports.ForEachItem(viewport =>
								{
									if (viewport is IModelEditorViewport editorViewport
										&& editorViewport.EditorContext.RenderOptions.ShowMesh)
									{
										editorViewport.Renderer.RedrawAll();
									}
								});
							});
						}
					});

					RaisePropertyChanged(nameof(MaxAllowedAspectRatio));
					// IsAspectRatioExceeded compares against this limit, so it is renotified here.
					RaisePropertyChanged(nameof(IsAspectRatioExceeded));
				}
			}
		}

		public string NumberOfElements
		{
			get
			{
				return numberOfElements;
			}
			set
			{
				if (numberOfElements != value)
				{
					numberOfElements = value;

					// IsNumberOfElementsExceeded is derived from this text, so its binding is
					// refreshed too.
					RaisePropertyChanged(nameof(IsNumberOfElementsExceeded));
					RaisePropertyChanged(nameof(NumberOfElements));
				}
			}
		}

		public string MinElementSize
		{
			get
			{
				return minElementSize;
			}
			set
			{
				if (minElementSize != value)
				{
					minElementSize = value;
					RaisePropertyChanged(nameof(MinElementSize));
				}
			}
		}

		public string MaxElementSize
		{
			get
			{
				return maxElementSize;
			}
			set
			{
				if (maxElementSize != value)
				{
					maxElementSize = value;
					RaisePropertyChanged(nameof(MaxElementSize));
				}
			}
		}

		public string MaxAspectRatio
		{
			get
			{
				return maxAspectRatio;
			}
			set
			{
				if (maxAspectRatio != value)
				{
					maxAspectRatio = value;
					RaisePropertyChanged(nameof(MaxAspectRatio));
					// The aspect-ratio warning depends on this text as well as on
					// MaxAllowedAspectRatio.
					RaisePropertyChanged(nameof(IsAspectRatioExceeded));
				}
			}
		}

		public int CircleSegments
		{
			get
			{
				return circleSegments;
			}
			set
			{
				if (circleSegments != value)
				{
					circleSegments = value;

					if (!ValidateProperty())
						return;

					// Runs only after validation passes, because it rebuilds circle shapes and the
					// mesh.
					HandleCircleSegmentsChanged(value);
					RaisePropertyChanged(nameof(CircleSegments));
				}
			}
		}

		public bool IsAspectRatioExceeded
		{
			get
			{
				// Parses with the current culture. On failure ("---" or empty) aspectRatio is 0,
				// so the result is false for any non-negative limit. Example: text "3.5" with a
				// limit of 3 gives true.
				double.TryParse(MaxAspectRatio, out var aspectRatio);
				return aspectRatio > MaxAllowedAspectRatio;
			}
		}

		public bool IsNumberOfElementsExceeded
		{
			get
			{
				// Matches the literal text ">" followed by the maximum element count. Otherwise
				// the text is parsed with the invariant culture, where "---" yields 0 and so
				// false.
				if (string.Equals(NumberOfElements, $">{AnalyticalModel.MaxSupportedNumberOfElements}"))
				{
					return true;
				}

				int.TryParse(NumberOfElements,
					NumberStyles.Integer,
					CultureInfo.InvariantCulture,
					out var numberOfElements);

				// Example: with a maximum of 100000, "100001" gives true and "100000" gives false.
				return numberOfElements > AnalyticalModel.MaxSupportedNumberOfElements;
			}
		}

		public CustomObservableCollection<ComboItem<int>> AllowedCircleSegments { get; }

		/// <summary>
		/// Stored in the active viewport's render options rather than in a field, so the value
		/// follows whichever viewport is active.
		/// </summary>
		public bool ShowElementNumbers
		{
			get
			{
				return ViewportRenderOptions.ShowMeshElementIdLabel;
			}
			set
			{
				if (ViewportRenderOptions.ShowMeshElementIdLabel != value)
				{
					ViewportRenderOptions.ShowMeshElementIdLabel = value;
					OnRenderOptionsChanged();
					RaisePropertyChanged(nameof(ShowElementNumbers));
				}
			}
		}

		public bool ShowJointNumbers
		{
			get
			{
				return ViewportRenderOptions.ShowMeshJointIdLabel;
			}
			set
			{
				if (ViewportRenderOptions.ShowMeshJointIdLabel != value)
				{
					ViewportRenderOptions.ShowMeshJointIdLabel = value;
					OnRenderOptionsChanged();
					RaisePropertyChanged(nameof(ShowJointNumbers));
				}
			}
		}

		/// <summary>
		/// Requires the active viewport to be an IModelEditorViewport. Otherwise the cast or the
		/// EditorContext access throws.
		/// </summary>
		private MatsRenderOptions ViewportRenderOptions => ((IModelEditorViewport)Services.Viewports.ActiveViewport).EditorContext.RenderOptions;

		#endregion // Public Properties

		#region Public Methods

		public void ResetStatistics()
		{
			NumberOfElements = "---";
			MinElementSize = "---";
			MaxAspectRatio = "---";
			MaxElementSize = "---";
		}

		#endregion // Public Methods

		#region Framework

		/// <summary>
		/// Called when the Execute scope becomes active. It shows the mesh, rebuilds the mesh if
		/// needed, applies the forced display options and selects a tool.
		/// </summary>
		public void Activate()
		{
			Toolbar.Activate();

			// The active viewport may have changed since the last notification, and these two
			// values are read from it.
			RaisePropertyChanged(nameof(ShowElementNumbers));
			RaisePropertyChanged(nameof(ShowJointNumbers));

			if (Services.Viewports.ActiveViewport is IModelEditorViewport editorViewport)
			{
				editorViewport.EditorContext.RenderOptions.ShowMesh = true;
				var analyticalModel = Services.AnalyticalModelCalculator.AnalyticalModel;

				// Remeshes when there is no mesh, an empty mesh, a stale mesh, or an overlay on
				// screen.
				if (analyticalModel == null
					|| !analyticalModel.Joints.Any()
					|| Services.AnalyticalModelCalculator.IsOutdated
					|| editorViewport.Host.DiplayMode == ViewportDisplayMode.Overlay)
				{
					// When the element limit is already exceeded, meshing is skipped and only the
					// overlay message is refreshed.
					if (!IsNumberOfElementsExceeded)
					{
						UpdateAnalyticalModel(true, false);
					}
					else
					{
						ShowHideOverlays();
					}
				}

				// Redraws only viewports that have already rendered once.
				if (editorViewport.EditorContext.ViewportOptions.AlreadyRendered)
				{
					editorViewport.Renderer.RedrawAll();
				}

				ForcedDisplayOptionsHelper.ForceDisplayOptions(ViewportRenderOptions, Services.Renderer, ScopeType.Execute);
			}

			// Ensures a tool is active by requesting the pointing tool when none is set.
			if (Toolbar.ActiveTool == null)
			{
				Services.MessageBus.RequestToggleTool(Toolbar.PointingWrapper.Tool);
			}
		}

		public void Deactivate()
		{
			Toolbar.Deactivate();
			// Settles any in-progress inline edit in the panel before the scope is left.
			Services.MouseAndKeyboard.CommitOrCancelEdition(View);
		}

		#endregion // Framework

		#region Private Event Handlers

		/// <summary>
		/// A newly loaded project invalidates any statistics from the previous mesh.
		/// </summary>
		private void MessageBus_ProjectLoaded(object sender, ProjectLoadedEventArgs e)
		{
			ResetStatistics();
		}

		private void UndoManager_UndoStackChanged(object sender, ActionsStackChangedEventArgs e)
		{
			if (disableResettingStatisticsOnModelChange)
			{
				return;
			}

			// Also skips resets while analytical change detection is switched off.
			if (undoManagerScopeService.IsAnalyticalChangesDetectionDisabled)
			{
				return;
			}

			// Any other undo-stack change, such as an edit, undo or redo, clears the statistics,
			// since the mesh they describe may no longer match the model.
			ResetStatistics();
		}

		private void MessageBus_AnalyticalModelRefreshRequested(object sender, EventArgs e)
		{
			// Regenerates the mesh and clears solver results on request from the message bus.
			UpdateAnalyticalModel(true, true);
		}

		private void AnalyticalModelCalculator_IsOutdatedChanged(object sender, SelectedItemChangedEventArgs<bool> e)
		{
			if (disableResettingStatisticsOnModelChange)
			{
				return;
			}

			// Switches overlays on or off according to the new staleness state.
			ShowHideOverlays();

			// With no mesh or zero elements, each editor viewport whose active scope is exactly
			// ExecuteEditorScope is redrawn, so no old mesh stays on screen.
			if (Services.AnalyticalModelCalculator.AnalyticalModel == null
				|| Services.AnalyticalModelCalculator.AnalyticalModel.NumberOfElements <= 0)
			{
				foreach (IViewport viewport in Services.Viewports.Viewports)
				{
					if (viewport.ScopeSettings.ActiveScope?.GetType() == typeof(ExecuteEditorScope))
					{
						if (viewport is IModelEditorViewport editorViewport)
						{
							editorViewport.Renderer.RedrawAll();
						}
					}
				}
			}
		}

		// Fires when pressing the [Refresh] button in the overlay
		private void Viewports_ViewportOverlayCommandExecuted(object sender, ViewportOverlayCommandExecutedEventArgs e)
		{
			if (e.EditorViewport?.ScopeSettings.ActiveScope?.GetType() == typeof(ExecuteEditorScope))
			{
				// Queued on the application thread so the remesh runs after this event handler
				// returns rather than inside it.
				LayoutHelper.BeginInvokeOnApplicationThread(() => UpdateAnalyticalModel(true, true));
			}
		}

		private void ProjectModelChanged(object sender, ModelChangedEventArgs e)
		{
			// A null new model or one without solver parameters leaves the panel unchanged.
			var storageModel = e.NewModel?.SolverParameters;

			if (storageModel == null)
				return;

			maxNumberOfIterations = storageModel.MaximumNumberOfIterations;
			RaisePropertyChanged(nameof(MaxNumberOfIterations));

			maxAllowedServiceDisplacement = storageModel.MaximumAllowedServiceDisplacement;
			RaisePropertyChanged(nameof(MaxAllowedServiceDisplacement));

			minSoilContactAreaRatio = storageModel.MinimumRatioOfSoilContactAreaInitialSoilSupportedArea;
			RaisePropertyChanged(nameof(MinSoilContactAreaRatio));

			minActiveSpringsAndPilesRatio = storageModel.MinimumRatioOfActiveSpringsAndPilesTotalNumberOfSpringsAndPiles;
			RaisePropertyChanged(nameof(MinActiveSpringsAndPilesRatio));

			matUpliftDisplacementThreshold = storageModel.MatUpliftOccursForPositiveNodalDisplacementExceeding;
			RaisePropertyChanged(nameof(MatUpliftDisplacementThreshold));

			reinforcementMethod = storageModel.ComputeRequiredReinforcementBasedOn;
			RaisePropertyChanged(nameof(ReinforcementMethod));

			// No field to copy here, because MaxMeshSize reads the model directly.
			RaisePropertyChanged(nameof(MaxMeshSize));

			circleSegments = e.NewModel.ModelInfo.NumberOfSegmentsInCircle;
			RaisePropertyChanged(nameof(CircleSegments));

			maxAllowedAspectRatio = storageModel.MaxAllowedAspectRatio;
			RaisePropertyChanged(nameof(MaxAllowedAspectRatio));

			// Clears validation errors left by earlier rejected values, which no longer apply to
			// the loaded model.
			ClearErrors();

			ShowHideOverlays();
		}

		/// <summary>
		/// The finally block clears the flag even when the action throws, so later undo-stack
		/// changes still reset the statistics.
		/// </summary>
		private void DisableResettingStatistics(Action action)
		{
			try
			{
				disableResettingStatisticsOnModelChange = true;
				action.Invoke();
			}
			finally
			{
				disableResettingStatisticsOnModelChange = false;
			}
		}

		#endregion // Private Event Handlers

		#region Private Methods

		private void HandleCircleSegmentsChanged(int value)
		{
			DisableResettingStatistics(() =>
			{
				// The segment count and the rebuilt circle polygons are changed inside one editor
				// edit.
				Services.Editor.Edit(() =>
				{
					Project.Model.ModelInfo.NumberOfSegmentsInCircle = value;

					// Regenerate circle shapes
					foreach (var shape in Project.Model.Shapes)
					{
						// Shapes that are circles but lack a center or have a non-positive radius
						// are left as they are.
						if (shape.PolygonType == PolygonType.Circle &&
							shape.CircleCenter != null && shape.CircleRadius > 0)
						{
							var circleCenterPoint2D = shape.CircleCenter.Value;
							// The stored center is 2D, so it is lifted to z = 0 before the polygon
							// is built with the new segment count.
							var circle = new Point3D(circleCenterPoint2D.X, circleCenterPoint2D.Y, 0);
							var circleVertices = GeometryHelper.ConstructRegularPolygon(circle, shape.CircleRadius.Value,
								Project.Model.ModelInfo.NumberOfSegmentsInCircle);
							shape.Polygon = new PolygonData(circleVertices);
						}
					}

					// Circle outlines have changed, so the mesh is regenerated and solver results
					// are cleared.
					UpdateAnalyticalModel(true, true);
				});
			});
		}

		private void ShowHideOverlays()
		{
			// The message is chosen once: either the element-limit warning plus a request to
			// modify the model, or the outdated-mesh notice.
			string message = IsNumberOfElementsExceeded
				? $"{Strings.StringMaximumAllowedMeshElements0Exceeded.FormatText(AnalyticalModel.MaxSupportedNumberOfElements)}{Environment.NewLine}{Strings.StringPleaseModifyTheModel}"
				: Strings.StringTheModelHasChangedTheMeshIsOutdated;

			foreach (var viewport in Services.Viewports.Viewports.OfType<IModelEditorViewport>())
			{
				if (viewport.ScopeSettings.ActiveScope?.GetType() == typeof(ExecuteEditorScope))
				{
					// The overlay appears only while the mesh is outdated. Otherwise the viewport
					// returns to its regular display.
					viewport.Host.DiplayMode = Services.AnalyticalModelCalculator.IsOutdated
						? ViewportDisplayMode.Overlay : ViewportDisplayMode.Regular;
					viewport.Host.Overlay.ButtonText = Strings.StringRefresh;
					// The Refresh button is hidden when the limit is exceeded, leaving only the
					// message that asks the user to modify the model.
					viewport.Host.Overlay.ButtonVisibility = IsNumberOfElementsExceeded ? Visibility.Collapsed : Visibility.Visible;
					viewport.Host.Overlay.Message = message;
					// Applies the mode and overlay settings set above.
					viewport.Host.InvalidateDisplayMode();
				}
			}
		}

		private void OnRenderOptionsChanged()
		{
			((IModelEditorViewport)Services.Viewports.ActiveViewport).Renderer.Invalidate();
			// Redraws the active viewport so the element or joint labels appear or disappear, and
			// refreshes command availability.
			InvalidateCommands();
		}

		private bool CanExecuteExecuteCommand(object parameter)
		{
			return true;
		}

		private void UpdateAnalyticalModel(bool redraw, bool clearResults)
		{
			try
			{
				if (clearResults)
				{
					solverResults.Clear();
				}

				// Prefers the active editor viewport. If its scope is not ExecuteEditorScope, the
				// first viewport with that exact scope type is used instead.
				var activeEditorViewaport = Services.Viewports.ActiveEditor;
				var mesher = activeEditorViewaport?.Editor;

				if (activeEditorViewaport?.ScopeSettings.ActiveScope?.GetType() != typeof(ExecuteEditorScope))
				{
					activeEditorViewaport = Services.Viewports.Viewports.FirstOrDefault(item =>
						item.ScopeSettings?.ActiveScope?.GetType() == typeof(ExecuteEditorScope)) as IModelEditorViewport;
					mesher = activeEditorViewaport?.Editor;
				}

				// With no Execute-scope mesher, or one already working, the request is dropped
				// rather than queued.
				if (mesher == null)
					return;

				if (mesher.IsBusy)
					return;

				// The overlay is removed and the whole UI is blocked before meshing starts.
				// ShowHideOverlays is passed to the work unit, with no follow-up action.
				activeEditorViewaport.Host.DiplayMode = ViewportDisplayMode.Regular;
				Services.GuiController.BlockEntireUI = true;
				mesher.StartWork(new AnalyticalModelWorkUnit(this, redraw, mesher,
					ShowHideOverlays, null));
			}
			catch (Exception ex)
			{
				// Failures are reported through the errors handler instead of propagating to event
				// or setter callers.
				Services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), ex, new OperationSourceInfo(Strings.StringExecute));
			}
		}

		private void StartSolve(MainStorageModel storageModel, AnalyticalModel analyticalModel)
		{
			// Checks the meshed model against the converted storage model. Errors are shown in a
			// dialog, and no solve starts.
			var validator = new AnalyticalModelValidator(storageModel);
			var validationResult = validator.Validate(analyticalModel);

			if (validationResult.IsValid == false)
			{
				Services.DialogService.Show(DialogService.ActiveWindow, validationResult.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}

			// Reporter results may be stale and reported outdated. Cancel the report. 
			reporterRunner.CancelReportGeneration();
			// Any running report generation is cancelled before the solver window opens.
			solverProcessingWindow.Show();
		}

		private void ExecuteExecuteCommand(object parameter)
		{
			try
			{
				// The order is: convert and validate the project, confirm the aspect ratio, then
				// mesh if there is no mesh yet and solve.
				var storageModel = Services.StorageModelConverter.Convert(Project.Model);
				ValidationResult validationResult = storageModelValidator.Validate(storageModel);

				if (validationResult.IsValid == false)
				{
					Services.DialogService.Show(DialogService.ActiveWindow, validationResult.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
					return;
				}

				if (!CheckAspectRatio())
				{
					return;
				}

				var analyticalModel = Services.AnalyticalModelCalculator.AnalyticalModel;

				if (analyticalModel == null)
				{
					// Unlike UpdateAnalyticalModel, this uses the active editor viewport without
					// checking its scope.
					var activeEditorViewaport = Services.Viewports.ActiveEditor;
					var mesher = activeEditorViewaport?.Editor;

					if (mesher == null)
						return;

					activeEditorViewaport.Host.DiplayMode = ViewportDisplayMode.Regular;
					Services.GuiController.BlockEntireUI = true;
					// The callback starts the solve with the newly built mesh once meshing
					// completes, using the storage model converted above.
					mesher.StartWork(new AnalyticalModelWorkUnit(this, true, mesher, ShowHideOverlays,
						(am) =>
						{
							StartSolve(storageModel, am);
						}));
				}
				else
				{
					StartSolve(storageModel, analyticalModel);
				}
			}
			catch (Exception ex)
			{
				Services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnUnknownErrorOccrued.Dot(), ex, new OperationSourceInfo(Strings.StringExecute));
			}
		}

		/// <summary>
		/// CallerMemberName lets each setter pass its own property name. A new validator over
		/// Project is built on every call.
		/// </summary>
		private bool ValidateProperty([CallerMemberName] string propertyName = null) =>
			this.ValidateViewModelProperty(new ExecuteEditorPanelViewModelValidator(Project), propertyName);

		private bool CheckAspectRatio()
		{
			if (!IsAspectRatioExceeded)
			{
				return true;
			}

			// Asks for confirmation. Only OK lets the solve go ahead, and Cancel or closing the
			// dialog stops it.
			var result = Services.DialogService.Show(DialogService.ActiveWindow,
				Strings.StringMaxAspectRatioExceededAllowedValueProceed, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
			return result == MessageBoxResult.OK;
		}

		private CustomObservableCollection<ComboItem<int>> GetAllowedCircleSegments()
		{
			// Each allowed count is offered in the combo box with its ToString text as the label.
			var segments = matsLimits.AvailableCircleSegments.Select(segment => new ComboItem<int>(segment, segment.ToString()));
			return new CustomObservableCollection<ComboItem<int>>(segments);
		}

		#endregion // Private Methods
	}
}
