/*
 * Drives the area-load properties panel through a view model that listens to the area-load editor
 * context, the project model, the message bus and the viewport manager. It keeps the selected load
 * case pointing at a definition in the current model and pushes that case into the active
 * viewport's render options as the point-load colour filter. Model and definition changes all go
 * through HandleModelChange. Load case switches clear the viewport's slab and area-load selections
 * and re-render, and completed edits re-render and refresh command state. The clear command
 * removes the selected case's surface load from the selected slabs in select mode, and otherwise
 * only resets the input values.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using UndoAction = MeldaZa.CoreAssets.GUI.Framework.UndoRedo.UndoAction;

namespace MeldaZa.Products.Mats.Editor.Loads
{
	/// <summary>
	/// Interaction logic for AreaLoadPropertiesEditor.xaml
	/// </summary>
	public sealed partial class AreaLoadPropertiesEditor : UserControl
	{
		public AreaLoadPropertiesEditor()
		{
			InitializeComponent();
		}
	}

    /// <summary>
    /// Subscribes to all of its event sources in the constructor. IsActive, set by Activate and
    /// Deactivate, decides whether HandleModelChange may write the active editor's render options.
    /// </summary>
    internal sealed class AreaLoadPropertiesEditorViewModel : PropertiesEditorViewModelBase
    {
        /// <summary>
        /// Set when an invalid-load dialog is queued and cleared once it closes, so further
        /// AssignedInvalidLoad events arriving in between are dropped instead of stacking dialogs.
        /// </summary>
        bool processingInvalidLoadEvent;

        public DelegateCommand ClearLoadsCommand { get; }

        public Products.Mats.Editor.API.IAreaLoadEditorContext AreaLoadContext { get; }

        /// <summary>
        /// Returns null when no viewport is active or when the active one is not an
        /// IModelEditorViewport.
        /// </summary>
        public MatsRenderOptions ViewportRenderOptions
        {
            get
            {
                return (Services.Viewports.ActiveViewport as IModelEditorViewport)?.EditorContext.RenderOptions;
            }
        }

        public AreaLoadPropertiesEditorViewModel(Products.Mats.ViewModels.Core.API.IViewModelServices services, Products.Mats.Editor.API.IAreaLoadEditorContext areaLoadContext)
            : base (services)
        {
            // The can-execute state is only re-evaluated through InvalidateCommands, which
            // selection, context property, model changes and renders all call.
            ClearLoadsCommand = new DelegateCommand(MyExecuteClearLoadsCommand, MyCanExecuteClearLoadsCommand);
            AreaLoadContext = areaLoadContext;
            areaLoadContext.SelectedLoadCaseChanged += AreaLoadContext_SelectedLoadCaseChanged;
            areaLoadContext.PropertyChanged += AreaLoadContext_PropertyChanged;
            areaLoadContext.EditionCompleted += AreaLoadContext_EditionCompleted;
            areaLoadContext.AssignedInvalidLoad += AreaLoadContext_AssignedInvalidLoad;
            Project.ModelChanged += Project_PropertyChanged;
            Services.MessageBus.DefinitionsChanged += MessageBus_DefinitionsChanged;
            Services.Viewports.ViewportCreated += Viewports_ViewportCreated;
        }

        /// <summary>
        /// Raising ViewportRenderOptions makes bindings re-read the render options of whichever
        /// viewport is active now.
        /// </summary>
        public void Activate()
        {
            IsActive = true;
            AreaLoadContext.RefreshLoadValues();
            RaisePropertyChanged("ViewportRenderOptions");
        }

        public void Deactivate()
        {
            IsActive = false;
        }

        /// <summary>
        /// Re-evaluates ClearLoadsCommand because its availability depends on the context's
        /// CurrentSelection.
        /// </summary>
        public void SetSelection(IList<ShapeModel> slabs)
        {
            AreaLoadContext.SetSelection(slabs);
            InvalidateCommands();
        }

        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();
            ClearLoadsCommand.InvalidateCanExecute();
        }

        internal void View_LoadCasesIsEnabledChanged(object sender, EventArgs e)
        {
            HandleModelChange();
        }

        void AreaLoadContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            InvalidateCommands();
        }

        /// <summary>
        /// New editor viewports start with the current load case as their colour filter, or null
        /// when no case is selected.
        /// </summary>
        void Viewports_ViewportCreated(object sender, Products.Mats.Viewports.ViewportCreatedEventArgs e)
        {
            if (e.EditorViewport != null)
            {
                e.EditorViewport.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter = AreaLoadContext.SelectedLoadCase?.Case;
            }
        }

        void MessageBus_DefinitionsChanged(object sender, EventArgs e)
        {
            HandleModelChange();
        }

        void Project_PropertyChanged(object sender, Products.Mats.Core.Application.ModelChangedEventArgs e)
        {
            HandleModelChange();
        }

        void AreaLoadContext_EditionCompleted(object sender, EventArgs e)
        {
            Render();
        }

        /// <summary>
        /// Does nothing when the active viewport is not a model editor. A non-silent change clears
        /// the viewport's slab and area-load selections and the remembered previous slabs.
        /// </summary>
        void AreaLoadContext_SelectedLoadCaseChanged(object sender, Products.Mats.Editor.API.SelectedLoadCaseChangedEventArgs e)
        {
            if (!(Services.Viewports.ActiveViewport is IModelEditorViewport modelEditorViewport))
            {
                return;
            }
            if (!e.SilentChange)
            {
                modelEditorViewport.EditorContext.Selection.AreaLoads.ClearAll();
                modelEditorViewport.EditorContext.Selection.Slabs.ClearAll();
                AreaLoadContext.PreviousSelectedSlabs.Clear();
                if (!Services.ProjectContext.IsModelBeingChanged())
                {
                    // Nodes, area loads and point loads are re-rendered for the new filter, then
                    // area-load and slab materials are invalidated before the viewport is redrawn.
                    ViewportRenderOptions.NodesLoadCasePointLoadColorFilter = AreaLoadContext.SelectedLoadCase?.Case;
                    modelEditorViewport.Renderer.NodesRenderer.Render();
                    modelEditorViewport.Renderer.AreaLoadsRenderer.Render();
                    modelEditorViewport.Renderer.PointLoadsRenderer.Render();
                    modelEditorViewport.Renderer.AreaLoadsRenderer.InvalidateMaterials();
                    modelEditorViewport.Renderer.SlabsRenderer.InvalidateSlabMaterial();
                    Services.Viewports.InvalidateCurrent();
                }
            }
        }

        /// <summary>
        /// The dialog is posted to the application thread so this handler returns first. Keyboard
        /// events on the context stay disabled until the user dismisses the dialog, and then both
        /// flags are reset.
        /// </summary>
        void AreaLoadContext_AssignedInvalidLoad(object sender, EventArgs e)
        {
            if (!processingInvalidLoadEvent)
            {
                processingInvalidLoadEvent = true;
                AreaLoadContext.DisableKeyboardEvents = true;
                LayoutHelper.BeginInvokeOnApplicationThread(delegate
                {
                    Services.DialogService.Show(Services.DialogService.ActiveWindow, "Invalid load value", Services.ApplicationInfo.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                    processingInvalidLoadEvent = false;
                    AreaLoadContext.DisableKeyboardEvents = false;
                });
            }
        }

        /// <summary>
        /// Outside select mode the command is always enabled because it only resets inputs. In
        /// select mode it needs a loaded model, at least one selected slab and a selected load
        /// case.
        /// </summary>
        bool MyCanExecuteClearLoadsCommand(object parameter)
        {
            if (IsInSelectMode && (Project.Model == null || !AreaLoadContext.CurrentSelection.Any() || AreaLoadContext.SelectedLoadCase == null))
            {
                return false;
            }
            return true;
        }

        void MyExecuteClearLoadsCommand(object parameter)
        {
            if (IsInSelectMode)
            {
                ClearSelectedLoads();
            }
            else
            {
                AreaLoadContext.ResetLoadValues();
            }
        }

        /// <summary>
        /// Renders through the shared renderer service rather than a particular viewport's
        /// renderer, then refreshes command state.
        /// </summary>
        void Render()
        {
            Services.Renderer.NodesRenderer.Render();
            Services.Renderer.AreaLoadsRenderer.Render();
            Services.Renderer.Invalidate();
            InvalidateCommands();
        }

		/// <summary>
		/// Keeps SelectedLoadCase on an instance held by the current model. If the held instance is
		/// gone, the definition with the same Case name is taken. Failing that, the active editor's
		/// colour filter name is tried, then the first definition. Example: the held case LC2 was
		/// replaced by a new LC2, so the new one is taken. If no LC2 exists and the filter is LC1,
		/// LC1 is taken.
		/// </summary>
		private void HandleModelChange()
		{
			if (AreaLoadContext.SelectedLoadCase != null && !Services.ProjectContext.Model.LoadCaseDefinitions.Contains(AreaLoadContext.SelectedLoadCase))
			{
				AreaLoadContext.SelectedLoadCase = Services.ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault((Model.Entities.LoadCaseDefinitionModel item) => item.Case == AreaLoadContext.SelectedLoadCase.Case);
			}
			if (AreaLoadContext.SelectedLoadCase == null)
			{
				string text = Services.Viewports.ActiveEditor?.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter;
				AreaLoadContext.SelectedLoadCase = Services.ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault((Model.Entities.LoadCaseDefinitionModel item) => item.Case == text);
				if (AreaLoadContext.SelectedLoadCase == null)
				{
					AreaLoadContext.SelectedLoadCase = Services.ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault();
				}
			}
			// Only an active panel writes the filter, so an inactive panel leaves the viewport's
			// colouring alone.
			if (IsActive && Services.Viewports.ActiveEditor != null)
			{
				Services.Viewports.ActiveEditor.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter = AreaLoadContext.SelectedLoadCase?.Case;
			}
			InvalidateCommands();
		}

        void ClearSelectedLoads()
        {
            try
            {
                // Returns before creating an undo action when nothing is selected.
                if (!AreaLoadContext.CurrentSelection.Any())
                {
                    return;
                }
                // The surface-load removal on every selected slab and the value reset run in one
                // undo action, so a single undo step covers both.
                UndoAction.Run(UndoManager, delegate {
                    AreaLoadContext.CurrentSelection.ForEachItem(delegate (ShapeModel slab)
                    {
                        slab.Assignments.RemoveSurfaceLoad(AreaLoadContext.SelectedLoadCase?.Case);
                    });
                    AreaLoadContext.ResetLoadValues(true);
                });
                Render();
            }
            catch (System.Exception exception)
            {
                // Any exception, including one thrown inside the undo action, is reported through
                // the error handler instead of propagating to the command.
                Services.ErrorsHandler.HandleUnexpectedException(MeldaZa.CoreAssets.Localizer.Strings.StringAnUnknownErrorOccrued.Dot(), exception);
            }
        }
    }
}
