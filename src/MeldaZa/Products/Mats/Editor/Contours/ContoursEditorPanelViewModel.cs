/*
 * Runs the contours side panel. It keeps the selected contour tree item in step with the active
 * model editor viewport's editor context, exposes that viewport's render options as bindable
 * flags, and reacts to solver state changes, solver completion and model changes. Every redraw
 * goes through DrawContours. When the solve is not complete, DrawContours puts the viewport into
 * the wait/overlay state. Otherwise it starts a ContoursWorkUnit on the viewport's editor.
 * Activate must run each time the scope activates: it re-raises the flags, restores the selection
 * from the viewport, forces contour display options, refreshes the items and toolbar, and redraws.
 */
using devDept.Eyeshot;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Contours.Tools;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using ContourDrawing;
using Io;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;

namespace MeldaZa.Products.Mats.Editor.Contours
{
	internal sealed class ContoursEditorPanelViewModel : MatsViewModelBase<IContoursEditorPanelView>, IContoursEditorPanelViewModel
	{
		private readonly ISolverResultsService solverResults;

		public ContoursEditorPanelViewModel(Lazy<IContoursEditorPanelView> view, IViewModelServices services, ISolverResultsService solverResults, IDisplayOptionsViewModelFactory displayOptionsViewModelFactory, IContoursEditorScopeToolbarManager toolbar)
			: base(view, services)
		{
			this.Toolbar = toolbar;
			this.solverResults = solverResults;
			this.DisplayOptionsPopup = displayOptionsViewModelFactory.Create(ViewModels.DisplayOptions.ScopeType.Contours);
			this.DisplayOptionsPopup.PopupOpened += DisplayOptionsPopup_PopupOpened;

			// The field is set directly rather than through the setter, because the setter touches
			// the active viewport and redraws.
			selectedItem = this.DefaultItem;

			this.solverResults.StateChanged += this.SolverResultsStateChanged;
			this.Services.MessageBus.SolverProcessingCompleted += this.MessageBus_SolverProcessingCompleted;
			this.Services.ProjectContext.ModelChanged += this.ProjectContext_ModelChanged;
		}

		public IContoursEditorScopeToolbarManager Toolbar { get; }

		public ContourItemsContainer ItemsContainer { get; } = new ContourItemsContainer();

		/// <summary>
		/// Backing field that RefreshActiveViewport, Activate and ProjectContext_ModelChanged also
		/// write directly. This lets them change the selection without re-entering the setter's
		/// redraw.
		/// </summary>
		private ContourTreeItem selectedItem;
		public ContourTreeItem SelectedItem
		{
			get => selectedItem;
			set
			{
				if (this.selectedItem != value)
				{
					// Header items cannot be selected; assigning one is ignored silently, with no
					// change notification.
					if (value?.IsHeader == true)
					{
						return;
					}

					this.RaisePropertyChanging(nameof(this.SelectedItem));
					this.selectedItem = value;

					if (Services.Viewports.ActiveViewport is IModelEditorViewport viewport)
					{
						viewport.EditorContext.Contours.SelectedItem = value;
					}

					// RefreshActiveViewport may replace the new value with the item DrawContours
					// returns. It raises its own change notification in that case, before the one
					// below.
					this.RefreshActiveViewport();

					this.RaisePropertyChanged(nameof(this.SelectedItem));
				}
			}
		}

		/// <summary>
		/// Casts without a check, so it throws InvalidCastException unless the active viewport is
		/// an IModelEditorViewport. Every flag property below reads and writes through it.
		/// </summary>
		private MatsRenderOptions ViewportRenderOptions => ((IModelEditorViewport)Services.Viewports.ActiveViewport).EditorContext.RenderOptions;

		public bool ShowElementNumbers
		{
			get => ViewportRenderOptions.ShowMeshElementIdLabel;
			set
			{
				if (ViewportRenderOptions.ShowMeshElementIdLabel != value)
				{
					ViewportRenderOptions.ShowMeshElementIdLabel = value;

					// Only the renderer is invalidated here; contours are not recomputed, unlike
					// the flags that call RefreshActiveViewport.
					OnRenderOptionsChanged();

					RaisePropertyChanged(nameof(ShowElementNumbers));
				}
			}
		}

		public bool ShowJointNumbers
		{
			get => ViewportRenderOptions.ShowMeshJointIdLabel;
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

		public IDisplayOptionsViewModel DisplayOptionsPopup { get; }

		public bool ShowDeformedContour
		{
			get => ViewportRenderOptions.ContoursShowDeformed;
			set
			{
				if (ViewportRenderOptions.ContoursShowDeformed != value)
				{
					ViewportRenderOptions.ContoursShowDeformed = value;
					// The node, column and pile display options are toggled along with the
					// deformed view (see InvalidatePopupItemStates).
					InvalidatePopupItemStates();
					RefreshActiveViewport();

					RaisePropertyChanged(nameof(ShowDeformedContour));
				}
			}
		}

		public double DeformedContourSize
		{
			get => ViewportRenderOptions.DeformedContourSize;
			set
			{
				if (ViewportRenderOptions.DeformedContourSize != value)
				{
					ViewportRenderOptions.DeformedContourSize = value;
					RefreshActiveViewport();

					RaisePropertyChanged(nameof(DeformedContourSize));
				}
			}
		}


		public bool ShowElements
		{
			get => ViewportRenderOptions.ContoursShowElements;
			set
			{
				if (ViewportRenderOptions.ContoursShowElements != value)
				{
					ViewportRenderOptions.ContoursShowElements = value;
					RefreshActiveViewport();

					RaisePropertyChanged(nameof(ShowElements));
				}
			}
		}

		public bool ShowOriginalShape
		{
			get => ViewportRenderOptions.ContoursShowOriginalShape;
			set
			{
				if (ViewportRenderOptions.ContoursShowOriginalShape != value)
				{
					ViewportRenderOptions.ContoursShowOriginalShape = value;
					RefreshActiveViewport();

					RaisePropertyChanged(nameof(ShowOriginalShape));
				}
			}
		}

		/// <summary>
		/// Used whenever there is no selection, the model changes outside undo/redo, or
		/// GetCurrentItem cannot map an item.
		/// </summary>
		private ContourTreeItem DefaultItem => ItemsContainer.DisplacementDown;

		public void Activate()
		{
			// The flags read live viewport render options, so notifications are raised again in
			// case another viewport became active since the last activation.
			RaisePropertyChanged(nameof(ShowElementNumbers));
			RaisePropertyChanged(nameof(ShowJointNumbers));
			RaisePropertyChanged(nameof(DeformedContourSize));
			RaisePropertyChanged(nameof(ShowDeformedContour));
			RaisePropertyChanged(nameof(ShowElements));
			RaisePropertyChanged(nameof(ShowOriginalShape));
			this.InvalidatePopupItemStates();

			this.Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();

			if (this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport)
			{
				// The selection is stored per viewport in its editor context. If the viewport has
				// none yet, or holds a non-ContourTreeItem, the default item is used.
				this.selectedItem = viewport.EditorContext.Contours.SelectedItem as ContourTreeItem ?? this.DefaultItem;
				this.RaisePropertyChanged(nameof(this.SelectedItem));

				viewport.EditorContext.RenderOptions.ShowContours = true;
				// Contour display is switched on and the contour-scope display options are forced
				// before the items refresh and the redraw below.
				ViewModels.DisplayOptions.ForcedDisplayOptionsHelper.ForceDisplayOptions(this.ViewportRenderOptions, this.Services.Renderer, ViewModels.DisplayOptions.ScopeType.Contours);
			}

			this.ItemsContainer.Refresh(this.Project);

			this.Toolbar.Activate();

			this.RefreshActiveViewport();
		}

		public void Deactivate()
		{
			Toolbar.Deactivate();
		}

		public void ResetIsExpanded()
		{
			this.ItemsContainer.ResetIsExpanded();
		}

		private void ProjectContext_ModelChanged(object sender, Mats.Core.Application.ModelChangedEventArgs e)
		{
			// Undo/redo keeps the current selection; any other model change resets both the panel
			// and the active viewport to the default item.
			if (!e.IsUndoRedo)
			{
				this.selectedItem = this.DefaultItem;
				this.RaisePropertyChanged(nameof(this.SelectedItem));

				if (Services.Viewports.ActiveViewport is IModelEditorViewport viewport)
				{
					viewport.EditorContext.Contours.SelectedItem = this.DefaultItem;
				}
			}

			RefreshViewportTitle();
		}

		private void DisplayOptionsPopup_PopupOpened(object sender, System.EventArgs e)
		{
			this.InvalidatePopupItemStates();
		}

		private void MessageBus_SolverProcessingCompleted(object sender, EventArgs e)
		{
			// The solver may report completion off the UI thread, so overlay and viewport updates
			// are posted to the application thread.
			LayoutHelper.BeginInvokeOnApplicationThread(() =>
			{
				this.ShowHideOverlays();
				this.RefreshAllContourViewports();
			});
		}

		private void SolverResultsStateChanged(object sender, System.EventArgs e)
		{
			// A completed state is handled by MessageBus_SolverProcessingCompleted instead. Here
			// every other state shows the wait overlays and clears item warnings.
			if (this.solverResults.State != SolverStateEnum.SolveCompleted)
			{
				this.ShowHideOverlays();
				this.ItemsContainer.ClearWarnings();

				// Contour viewports are redrawn only when there is no analytical model or it has
				// no elements; otherwise the overlays alone are updated.
				if (Services.AnalyticalModelCalculator.AnalyticalModel == null
					|| Services.AnalyticalModelCalculator.AnalyticalModel.NumberOfElements <= 0)
				{
					this.RefreshAllContourViewports();
				}
			}
		}
		/// <summary>
		/// Refresh viewport title
		/// </summary>
		private void RefreshViewportTitle()
		{
			// Units are reassigned first, because CreateTitle in ContoursEditorScope appends the
			// selected item's unit symbol.
			this.ItemsContainer.AssignUnits(Project);

			foreach (var viewport in Services.Viewports.Viewports.OfType<IModelEditorViewport>())
			{
				// The exact type is compared, so only viewports whose active scope is this
				// contours scope are retitled.
				if (viewport.ScopeSettings.ActiveScope?.GetType() == typeof(ContoursEditorScope))
				{
					viewport.UpdateTitle();
				}
			}
		}

		private void InvalidatePopupItemStates()
		{
			this.DisplayOptionsPopup.NodesOption.IsEnabled = !ShowDeformedContour;
			this.DisplayOptionsPopup.ColumnsOption.IsEnabled = !ShowDeformedContour;
			this.DisplayOptionsPopup.PilesOption.IsEnabled = !ShowDeformedContour;
		}

		/// <summary>
		/// Refresh viewports
		/// </summary>
		private void RefreshAllContourViewports()
		{
			foreach (var viewport in this.Services.Viewports.Viewports)
			{
				if (viewport.ScopeSettings.ActiveScope?.GetType() == typeof(ContoursEditorScope))
				{
					if (viewport is IModelEditorViewport editorVp)
					{
						// Each viewport redraws its own stored selection, not the panel's
						// SelectedItem.
						this.DrawContours(editorVp, editorVp.EditorContext.Contours.SelectedItem as ContourTreeItem);
					}
				}
			}
		}

		/// <summary>
		/// Sets current state of viewport, instead of analytical (forces view to Wait)
		/// </summary>
		private void SetCurrentState(IModelEditorViewport viewport)
		{
			if (viewport.ScopeSettings.ActiveScope?.GetType() == typeof(ContoursEditorScope))
			{
				// Regular display only when the solve is complete; any other state shows Wait.
				viewport.Host.DiplayMode = this.solverResults.State == SolverStateEnum.SolveCompleted
					? ViewportDisplayMode.Regular
					: ViewportDisplayMode.Wait;

				viewport.Host.Overlay.ButtonVisibility = Visibility.Collapsed;
				// A message is set only for Outdated and Unknown; for other states the overlay
				// keeps whatever message it already had.
				if (this.solverResults.State == SolverStateEnum.Outdated)
				{
					viewport.Host.Overlay.Message = Strings.StringTheModelHasChangedTheResultsAreOutdated;
				}
				else if (this.solverResults.State == SolverStateEnum.Unknown)
				{
					viewport.Host.Overlay.Message = Strings.StringSolverNotExecuted;
				}

				viewport.UpdateTitle();

			}
		}

		private void ShowHideOverlays()
		{
			foreach (var viewport in Services.Viewports.Viewports.OfType<IModelEditorViewport>())
			{
				this.SetCurrentState(viewport);
			}
		}

		private void OnRenderOptionsChanged()
		{
			((IModelEditorViewport)this.Services.Viewports.ActiveViewport).Renderer.Invalidate();
			this.InvalidateCommands();
		}
		private void RefreshActiveViewport()
		{
			if (this.Services.Viewports.ActiveViewport is IModelEditorViewport viewport)
			{
				// The returned item can differ from the one passed in: DrawContours maps it
				// through ItemsContainer.GetCurrentItem or falls back to DefaultItem.
				var selectedTreeItem = this.DrawContours(viewport, this.SelectedItem ?? this.DefaultItem, true);

				if (selectedTreeItem != this.SelectedItem)
				{
					// Written to the field, because the SelectedItem setter would call this method
					// again.
					this.selectedItem = selectedTreeItem;
					this.RaisePropertyChanged(nameof(this.SelectedItem));
				}

				selectedTreeItem?.ExpandParents();

				viewport.UpdateTitle();
			}
		}
		private ContourTreeItem DrawContours(IModelEditorViewport viewport, ContourTreeItem treeItem, bool force = false)
		{
			// While the editor is busy or has no context, nothing is drawn and the item is
			// returned unchanged.
			if (viewport?.EditorContext != null && !viewport.Editor.IsBusy)
			{
				try
				{
					if (solverResults.State != SolverStateEnum.SolveCompleted)
					{
						//All viewports get current analytical and results
						SetCurrentState(viewport);

						return treeItem;
					}

					//Model editor viewport gets model contours
					viewport.Host.DiplayMode = ViewportDisplayMode.Regular;
					// The requested item is stored before validation. A header or null item still
					// becomes the viewport's selection even though it clears the contour data
					// below.
					viewport.EditorContext.Contours.SelectedItem = treeItem;

					// Contours are computed only when the item is not a header and input,
					// analytical model, results and interop are all present; otherwise the contour
					// data is cleared and redrawn empty.
					if (treeItem != null
						&& !treeItem.IsHeader
						&& solverResults.Input != null
						&& solverResults.AnalyticalModel != null
						&& solverResults.Results != null
						&& solverResults.Interop != null)
					{
						treeItem = this.ItemsContainer.GetCurrentItem(treeItem) ?? this.DefaultItem;

						// Selected is narrowed to short for the drawing parameters; algorithm and
						// color table are fixed for every item.
						var parameters = new ContoursDrawingParameters()
						{
							Selected = (short)treeItem.Selected,
							SelectionType = treeItem.Type,
							SubSelection = treeItem.SubSelection,
							Algorithm = ContourAlgorithm.USE_TRIANGLE,
							ColorTable = ContourColorTable.RAINBOW
						};
						if (!viewport.Editor.IsBusy) // allow running work without blocking the GUI, if busy, change nothing
						{
							// The work unit receives the force flag, which only
							// RefreshActiveViewport passes as true.
							viewport.Editor.StartWork(new ContoursWorkUnit(Services, viewport.Editor, this.solverResults, treeItem, parameters, force, viewport));
						}
					}
					else
					{
						viewport.EditorContext.Contours.Data = null;
						viewport.Renderer.RedrawAll();
					}
				}
				catch (Exception ex)
				{
					// Contour data is cleared so the viewport shows none rather than a partial
					// result, and the error is reported. The item computed so far is still
					// returned.
					viewport.EditorContext.Contours.Data = null;
					this.Services.ErrorsHandler.HandleUnexpectedException("Failed to draw contours", ex, this.Services.ApplicationInfo.AppInfo());
				}
			}

			return treeItem;
		}
	}
}
