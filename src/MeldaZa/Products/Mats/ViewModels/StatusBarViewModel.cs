/*
 * Drives the drafting status bar: it keeps the DraftingFeatures toggles for snap, object snap,
 * drawing grid, dynamic input and ortho in step with the model's DraftingSettings, and shows the
 * current unit system. Model values are read into the toggles on view initialization, model
 * changes, project load and pop-up close. The toggle command writes the other way, from toggle to
 * model. After writing, it copies the settings objects to the SettingsManager and pushes the
 * dynamic input flag to every model editor viewport. The unit system text is recomputed on GUI
 * controller, undo, active viewport and model changes, and both commands are disabled while the
 * template tab is visible.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MeldaZa.CoreAssets;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Dto;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Views;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels
{
	internal sealed class StatusBarViewModel : MatsViewModelBase<IStatusBarView>, IStatusBarViewModel
	{
		private readonly IUndoManagerScopeService undoManagerScopeService;
		private readonly IReportAvailabilityChecker reportAvailabilityChecker;
		private string unitSystemDropDownContent;

		/// <summary>
		/// The toggle command copies these flags into the model, so a flag must already hold its
		/// new state when the command executes.
		/// </summary>
		public DraftingFeaturesViewModel DraftingFeatures { get; } = new DraftingFeaturesViewModel();

		public StatusBarViewModel(Lazy<IStatusBarView> view, IViewModelServices services,
			IDraftingSettingsCoordinatesViewModel coordinates, IDraftingSettingsObjectSnapViewModel objectSnap,
			IDraftingSettingsDynamicInputViewModel dynamicInput, IDraftingSettingsSnapViewModel snap,
			IDraftingSettingsDrawingGridViewModel drawingGrid, IUndoManagerScopeService undoManagerScopeService,
			IReportAvailabilityChecker reportAvailabilityChecker, IEditorScopesManager editorScopesManager)
			: base(view, services)
		{
			// undoManagerScopeService, reportAvailabilityChecker and EditorScopesManager are
			// stored without null checks; the first two are used only by the toggle command.
			this.undoManagerScopeService = undoManagerScopeService;
			this.reportAvailabilityChecker = reportAvailabilityChecker;

			this.Coordinates = coordinates ?? throw new ArgumentNullException(nameof(coordinates));
			this.ObjectSnap = objectSnap ?? throw new ArgumentNullException(nameof(objectSnap));
			this.DynamicInput = dynamicInput ?? throw new ArgumentNullException(nameof(dynamicInput));
			this.Snap = snap ?? throw new ArgumentNullException(nameof(snap));
			this.DrawingGrid = drawingGrid ?? throw new ArgumentNullException(nameof(drawingGrid));
			this.EditorScopesManager = editorScopesManager;

			this.DisableEnableDraftingSettingCommand = new DelegateCommand(this.MyExecuteToggleDraftingSettingCommand, this.MyCanExecuteToggleDraftingSettingCommand);
			this.ShowDraftingSettingsCommand = new DelegateCommand(this.ExecuteShowDraftingSettingsCommand, this.CanExecuteShowDraftingSettingsCommand);

			this.Services.GuiController.PropertyChanged += this.GuiController_PropertyChanged;
			// Attached to ActiveViewportChanged and only refreshes the unit system text, since in
			// the template tab that text depends on the active viewport.
			this.Services.Viewports.ActiveViewportChanged += this.Viewports_ViewportCreated;
			this.Services.UndoManager.PropertyChanged += this.UndoManager_PropertyChanged;
			this.Services.MessageBus.ProjectLoaded += this.MessageBus_ProjectLoaded;
			this.Services.ProjectContext.ModelChanged += this.ProjectContext_ModelChanged;
			// The four pop-ups share one handler; Coordinates gets no pop-up subscription.
			this.Snap.PopupClosed += this.DraftingSettingsPopup_PopupClosed;
			this.ObjectSnap.PopupClosed += this.DraftingSettingsPopup_PopupClosed;
			this.DrawingGrid.PopupClosed += this.DraftingSettingsPopup_PopupClosed;
			this.DynamicInput.PopupClosed += this.DraftingSettingsPopup_PopupClosed;
		}

		public IDraftingSettingsCoordinatesViewModel Coordinates { get; }

		public IDraftingSettingsObjectSnapViewModel ObjectSnap { get; }

		public IDraftingSettingsDynamicInputViewModel DynamicInput { get; }

		public IDraftingSettingsSnapViewModel Snap { get; }

		public IDraftingSettingsDrawingGridViewModel DrawingGrid { get; }

		public IEditorScopesManager EditorScopesManager { get; }

		public DelegateCommand DisableEnableDraftingSettingCommand { get; }

		public DelegateCommand ShowDraftingSettingsCommand { get; }

		public string UnitSystemDropDownContent
		{
			get => this.unitSystemDropDownContent;
			set
			{
				if (this.unitSystemDropDownContent != value)
				{
					// Raises changing before and changed after the write, and neither when the
					// text is unchanged.
					RaisePropertyChanging(nameof(UnitSystemDropDownContent));
					this.unitSystemDropDownContent = value;
					RaisePropertyChanged(nameof(UnitSystemDropDownContent));
				}
			}
		}

		protected override void OnViewInitialized(IStatusBarView view)
		{
			base.OnViewInitialized(view);

			// Toggles are first filled from the model once the view exists.
			ReadDraftingFeatures();
		}

		protected override void InvalidateCommands()
		{
			base.InvalidateCommands();

			this.DisableEnableDraftingSettingCommand.InvalidateCanExecute();
			this.ShowDraftingSettingsCommand.InvalidateCanExecute();
		}

		private void ProjectContext_ModelChanged(object sender, MeldaZa.Products.Mats.Core.Application.ModelChangedEventArgs e)
		{
			UpdateUnitSystemContent();
			ReadDraftingFeatures();
		}

		private void DraftingSettingsPopup_PopupClosed(object sender, EventArgs e)
		{
			// A pop-up writes the same flags as the toggles into the model, so the toggles are
			// read again from it; a dynamic input flag it changed reaches the editors as the toggle's does.
			var dynamicInput = DraftingFeatures.IsDynamicInputChecked;
			ReadDraftingFeatures();
			if (DraftingFeatures.IsDynamicInputChecked != dynamicInput)
			{
				PushDynamicInput(DraftingFeatures.IsDynamicInputChecked);
			}
		}

		private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateUnitSystemContent();
		}

		private void Viewports_ViewportCreated(object sender, ActiveViewportChangedEventArgs e)
		{
			UpdateUnitSystemContent();
		}

		private void GuiController_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			InvalidateCommands();
			UpdateUnitSystemContent();
		}

		private void MessageBus_ProjectLoaded(object sender, MeldaZa.Products.Mats.Core.API.ProjectLoadedEventArgs e)
		{
			// The loaded model's settings are handed to the SettingsManager before the toggles are
			// read, so both reflect the new project.
			CopyDraftingSettingsFromModelToSettingsManager(e.Model);
			ReadDraftingFeatures();
		}

		private void UpdateUnitSystemContent()
		{
			// In the template tab the unit system comes from the active template viewport's own
			// project; if the active viewport is not a template one the result is null and the
			// current text is kept. Outside the template tab the main project model is used.
			var unitSystem =
				this.Services.GuiController.IsTemplateTabVisible ?
				(this.Services.Viewports.ActiveViewport as ITemplateEditorViewport)?.Project.Model.ModelInfo.UnitSystem
				: this.Services.ProjectContext.Model.ModelInfo.UnitSystem;

			if(unitSystem.HasValue)
				this.UnitSystemDropDownContent =
					this.Services.Localization.AvailableUnitSystems.GetValueOrDefault(unitSystem.Value);
		}

		private bool CanExecuteShowDraftingSettingsCommand(object obj)
		{
			return !this.Services.GuiController.IsTemplateTabVisible;
		}

		private void ExecuteShowDraftingSettingsCommand(object parameter)
		{
		}

		private bool MyCanExecuteToggleDraftingSettingCommand(object parameter)
		{
			return !this.Services.GuiController.IsTemplateTabVisible;
		}

		private void ReadDraftingFeatures()
		{
			// Ortho is not read here; the toggle command stores it only in
			// SettingsManager.OrthoEnabled, so model reloads leave IsOrthoChecked as it was.
			var snapSettings = this.Project.Model.DraftingSettings.SnappingSettings;
			this.DraftingFeatures.IsSnapChecked = snapSettings.SnappingGridEnabled;
			this.DraftingFeatures.IsObjectSnapChecked = snapSettings.ObjectSnappingEnabled;

			var dgSettings = this.Project.Model.DraftingSettings.DrawingGridSettings;
			this.DraftingFeatures.IsDrawingGridChecked = dgSettings.GridEnabled;

			this.DraftingFeatures.IsDynamicInputChecked = this.Project.Model.DraftingSettings.DynamicInputSettings.Enabled;
		}

		private void MyExecuteToggleDraftingSettingCommand(object parameter)
		{
			// Report availability checking and analytical changes detection are suspended around
			// the edit; MarkCurrent runs after the edit but before the checker's scope is
			// disposed.
			using (reportAvailabilityChecker.Disable())
			{
				using (undoManagerScopeService.BeginDisableAnalyticalChangesDetectionScope(false))
				{
					Services.Editor.Edit(() =>
					{
						// The parameter must be a DraftingFeature. The toggle's current state is
						// copied rather than the model flag inverted, e.g. with
						// IsDrawingGridChecked true, GridEnabled becomes true whatever it held
						// before.
						var feature = (DraftingFeature)parameter;

						var model = Services.ProjectContext.Model;
						var settings = model.DraftingSettings;

						switch (feature)
						{
							case DraftingFeature.DrawingGrid:
								settings.DrawingGridSettings.GridEnabled = DraftingFeatures.IsDrawingGridChecked;
								break;
							case DraftingFeature.DynamicInput:
								settings.DynamicInputSettings.Enabled = DraftingFeatures.IsDynamicInputChecked;
								break;
							case DraftingFeature.ObjectSnap:
								settings.SnappingSettings.ObjectSnappingEnabled = DraftingFeatures.IsObjectSnapChecked;
								break;
							case DraftingFeature.Snap:
								settings.SnappingSettings.SnappingGridEnabled = DraftingFeatures.IsSnapChecked;
								break;
							// Ortho is stored only in the SettingsManager, never in the model.
							case DraftingFeature.Ortho:
								Services.SettingsManager.OrthoEnabled = DraftingFeatures.IsOrthoChecked;
								break;
							// Coordinates and unknown features change nothing here, though the
							// settings copy and dynamic input push below still run.
							case DraftingFeature.Coordinates:
							default:
								break;
						}

						CopyDraftingSettingsFromModelToSettingsManager(Services.ProjectContext.Model);

						// Pushed on every toggle, not only dynamic input, so the editors match the
						// model flag after any edit.
						PushDynamicInput(settings.DynamicInputSettings.Enabled);
					});
				}

				reportAvailabilityChecker.MarkCurrent();
			}

			// After the scopes close, the renderer is invalidated, and focus returns to the active
			// editor if it is a model editor.
			Services.Viewports.Renderer.Invalidate();

			(this.Services.Viewports.ActiveViewport as IModelEditorViewport)?.Editor.SetFocus();
		}

		private void PushDynamicInput(bool enabled)
		{
			foreach (var modelEditorViewport in Services.Viewports.Viewports.OfType<IModelEditorViewport>())
			{
				// Only IModelEditorViewport instances are updated; other viewports are skipped by
				// OfType.
				modelEditorViewport.Editor.DynamicInput.Config.Enabled = enabled;
			}
		}

		private void CopyDraftingSettingsFromModelToSettingsManager(MatsModel model)
		{
			var draftingSettings = model.DraftingSettings;
			// All four settings groups come from the given model, including status bar settings,
			// which the toggles never change.
			this.Services.SettingsManager.DrawingGrid = draftingSettings.DrawingGridSettings;
			this.Services.SettingsManager.DynamicInput = draftingSettings.DynamicInputSettings;
			this.Services.SettingsManager.SnappingSettings = draftingSettings.SnappingSettings;
			this.Services.SettingsManager.StatusBar = draftingSettings.StatusBarSettings;
		}
	}
}
