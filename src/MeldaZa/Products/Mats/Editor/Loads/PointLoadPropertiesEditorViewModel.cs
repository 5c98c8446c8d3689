/*
 * Drives entry and clearing of point loads on nodes for one point-load editor context. The
 * constructor wires the context's events, model and definition changes and viewport creation;
 * model changes, definition changes and the view's notifications all funnel into
 * HandleModelChange, which keeps the selected load case valid and mirrors it into the active
 * viewport's point-load color filter. A new selected case redraws the viewport, completed edits
 * rerender nodes and point loads, and an invalid value shows one message box at a time. The clear
 * command either removes the selected case's loads from selected nodes or resets the entered
 * values.
 */
namespace MeldaZa.Products.Mats.Editor.Loads
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using CoreAssets.GUI.DesktopControls.Basic;
    using CoreAssets.GUI.Framework.UndoRedo;
    using CoreAssets.Infrastructure.Extensions;
    using API;
    using Core;
    using Mats.Core.Application;
    using Model.Entities;
    using Model.Entities.Others;
    using Rendering;
    using Telerik.Windows.Controls;
    using ViewModels.Core.API;
    using Viewports;
    using Viewports.API;
    using Action = System.Action;
    using ViewportInterface = Viewports.API.IModelEditorViewport;



    internal sealed class PointLoadPropertiesEditorViewModel : PropertiesEditorViewModelBase
    {
        /// <summary>
        /// Set while an invalid-load message box is pending; further AssignedInvalidLoad events are
        /// ignored until it closes, so only one dialog appears at a time.
        /// </summary>
        private bool processingInvalidLoadEvent;

        public PointLoadPropertiesEditorViewModel(IViewModelServices services,
                                                  IPointLoadEditorContext pointLoadContext)
            : base(services)
        {
            ClearLoadsCommand = new DelegateCommand(MyExecuteClearLoadsCommand, MyCanExecuteClearLoadsCommand);

            pointLoadContext.SelectedLoadCaseChanged += PointLoadContext_SelectedLoadCaseChanged;
            pointLoadContext.PropertyChanged += PointLoadContext_PropertyChanged;
            pointLoadContext.EditionCompleted += PointLoadContext_EditionCompleted;
            pointLoadContext.AssignedInvalidLoad += PointLoadContext_AssignedInvalidLoad;

            this.Project.ModelChanged += Project_PropertyChanged;
            Services.MessageBus.DefinitionsChanged += MessageBus_DefinitionsChanged;

            Services.Viewports.ViewportCreated += Viewports_ViewportCreated;

            this.PointLoadContext = pointLoadContext;
        }


        public IPointLoadEditorContext PointLoadContext { get; }

        public DelegateCommand ClearLoadsCommand { get; }

        /// <summary>
        /// When true, the clear command removes assigned loads from selected nodes and a change of
        /// selected case empties the context's selection; when false, the clear command only resets
        /// the entered values.
        /// </summary>
        public bool SelectModeEnabled { get; set; }

        public MatsRenderOptions ViewportRenderOptions
        {
            get
            {
                // Direct cast, so the active viewport must be a model editor viewport or null;
                // null gives null render options.
                var ed = (ViewportInterface)Services.Viewports.ActiveViewport;
                return ed?.EditorContext.RenderOptions;
            }
        }

        public void Deactivate()
        {
            IsActive = false;
        }

        public void Activate()
        {
            // IsActive is what HandleModelChange checks before writing the color filter; the
            // PropertyChanged lets bindings re-read ViewportRenderOptions, which follows whichever
            // viewport is active now.
            IsActive = true;
            PointLoadContext.RefreshLoadValues();
            RaisePropertyChanged(nameof(ViewportRenderOptions));
        }

        public void SetSelection(System.Collections.Generic.IList<NodeModel> nodes)
        {
            PointLoadContext.SetSelection(nodes, false);

            InvalidateCommands();
        }

        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();

            ClearLoadsCommand.InvalidateCanExecute();
        }

        /// <summary>
        /// The point-load panel routes both the view's load-case enabling notification and its
        /// loads selection change here, so either one re-validates the selected load case.
        /// </summary>
        internal void View_LoadCasesIsEnabledChanged(object sender, EventArgs e)
        {
            HandleModelChange();
        }

        private void PointLoadContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateCommands();
        }

        /// <summary>
        /// Rebuilds node and point-load render data before invalidating the renderer, then
        /// re-evaluates commands; used after completed edits and after clearing loads.
        /// </summary>
        private void Render()
        {
            Services.Renderer.NodesRenderer.Render();
            Services.Renderer.PointLoadsRenderer.Render();
            Services.Renderer.Invalidate();

            InvalidateCommands();
        }

        private void PointLoadContext_AssignedInvalidLoad(object sender, EventArgs e)
        {
            if (this.processingInvalidLoadEvent)
            {
                return;
            }

            this.processingInvalidLoadEvent = true;
            // Keyboard events on the context stay disabled while the dialog is pending; they are
            // re-enabled, together with the guard flag, only after Show returns on the application
            // thread.
            PointLoadContext.DisableKeyboardEvents = true;

            LayoutHelper.BeginInvokeOnApplicationThread(
                () =>
                {
                    Services.DialogService.Show(
                        owner: Services.DialogService.ActiveWindow,
                        messageBoxText: "Invalid load value",
                        caption: Services.ApplicationInfo.ApplicationName,
                        button: System.Windows.MessageBoxButton.OK,
                        icon: System.Windows.MessageBoxImage.Exclamation,
                        defaultResult: System.Windows.MessageBoxResult.OK,
                        options: System.Windows.MessageBoxOptions.None);

                    this.processingInvalidLoadEvent = false;
                    PointLoadContext.DisableKeyboardEvents = false;
                });
        }

        private void PointLoadContext_EditionCompleted(object sender, EventArgs e)
        {
            Render();
        }

        private void Viewports_ViewportCreated(object sender, Viewports.ViewportCreatedEventArgs e)
        {
            // New model editor viewports start with the color filter of the currently selected
            // load case, or null when none is selected.
            if (e.EditorViewport != null)
            {
                e.EditorViewport.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter =
                    PointLoadContext.SelectedLoadCase?.Case;
            }
        }

        private void PointLoadContext_SelectedLoadCaseChanged(object sender, SelectedLoadCaseChangedEventArgs e)
        {
            // Nothing is redrawn when the active viewport is not a model editor viewport or the
            // change is flagged silent; commands are re-evaluated in every case.
            var ed = Services.Viewports.ActiveViewport as ViewportInterface;
            if (ed != null)
            {
                if (!e.SilentChange)
                {
                    if (SelectModeEnabled)
                    {
                        PointLoadContext.SetSelection(null, true);
                    }

                    // Skipped while the project context reports a model change in progress;
                    // otherwise the color filter follows the new case, the editor's node selection
                    // is cleared and nodes and assignments are redrawn.
                    if (!Services.ProjectContext.IsModelBeingChanged())
                    {
                        ViewportRenderOptions.NodesLoadCasePointLoadColorFilter =
                            PointLoadContext.SelectedLoadCase?.Case;

                        ed.EditorContext.Selection.Nodes.ClearAll();
                        ed.Renderer.RedrawNodesAndAssignments();

                        Services.Viewports.InvalidateCurrent();
                    }
                }
            }

            InvalidateCommands();
        }

        private void HandleModelChange()
        {
            // A selected definition no longer in the list is replaced by the definition with the
            // same Case, for example when the definitions were rebuilt as new objects for the same
            // cases, or by null if that case is gone.
            if (PointLoadContext.SelectedLoadCase != null)
            {
                if (!Services.ProjectContext.Model.LoadCaseDefinitions.Contains(PointLoadContext.SelectedLoadCase))
                {
                    PointLoadContext.SelectedLoadCase =
                        Services.ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault(
                            delegate(LoadCaseDefinitionModel item)
                            {
                                return item.Case == PointLoadContext.SelectedLoadCase.Case;
                            });
                }
            }

            // With no selection, the case held in the active editor's point-load color filter is
            // tried first, then the first definition; an empty definition list leaves the
            // selection null.
            if (PointLoadContext.SelectedLoadCase == null)
            {
                var lastCase = this.Services.Viewports.ActiveEditor?.EditorContext.RenderOptions
                    .NodesLoadCasePointLoadColorFilter;

                PointLoadContext.SelectedLoadCase =
                    Services.ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault(
                        delegate(LoadCaseDefinitionModel item)
                        {
                            return item.Case == lastCase;
                        });

                if (PointLoadContext.SelectedLoadCase == null)
                {
                    PointLoadContext.SelectedLoadCase =
                        Services.ProjectContext.Model.LoadCaseDefinitions.FirstOrDefault();
                }
            }

            // The filter is written back only while this editor is active and an editor viewport
            // exists; a null selection writes null.
            if (IsActive && Services.Viewports.ActiveEditor != null)
            {
                Services.Viewports.ActiveEditor.EditorContext.RenderOptions.NodesLoadCasePointLoadColorFilter =
                    PointLoadContext.SelectedLoadCase?.Case;
            }

            InvalidateCommands();
        }

        private void MessageBus_DefinitionsChanged(object sender, EventArgs e)
        {
            HandleModelChange();
        }

        private void Project_PropertyChanged(object sender, ModelChangedEventArgs e)
        {
            HandleModelChange();
        }

        private void ClearSelectedLoads()
        {
            try
            {
                // An empty selection records no undo step and triggers no redraw.
                if (!PointLoadContext.CurrentSelection.Any())
                {
                    return;
                }

                // The delegate removes the selected case's point load from each selected node,
                // resets the values with true, and returns whether any node actually lost a load.
                UndoAction.Run(
                    UndoManager,
                    delegate
                    {
                        bool anyRemoved = false;
                        foreach (NodeModel node in PointLoadContext.CurrentSelection)
                        {
                            if (node.Assignments.RemovePointLoad(PointLoadContext.SelectedLoadCase?.Case))
                            {
                                anyRemoved = true;
                            }
                        }

                        PointLoadContext.ResetLoadValues(true);

                        return anyRemoved;
                    });

                ViewportInterface ed = Services.Viewports.ActiveViewport as ViewportInterface;
                if (ed != null)
                {
                    // The active editor's snapping cache is rebuilt from the project context after
                    // the removal and before rendering.
                    ed.EditorContext.SnappingCache.UpdateSnappingCache(ed.EditorContext.ProjectContext);
                }

                Render();
            }
            catch (Exception ex)
            {
                // Any exception is reported through the errors handler with a generic
                // unknown-error message and is not rethrown.
                Services.ErrorsHandler.HandleUnexpectedException(CoreAssets.Localizer.Strings.StringAnUnknownErrorOccrued.Dot(),
                                                                 ex);
            }
        }

        private bool MyCanExecuteClearLoadsCommand(object parameter)
        {
            // Outside select mode the command is always available because it only resets values;
            // in select mode it needs a model and a selected load case, so SelectModeEnabled true
            // with no selected case gives false.
            return
                (SelectModeEnabled == false) ? true :
                Project.Model == null ? false :
                PointLoadContext.SelectedLoadCase == null ? false :
                true;
        }

        private void MyExecuteClearLoadsCommand(object parameter)
        {
            if (SelectModeEnabled)
            {
                ClearSelectedLoads();
            }
            else
            {
                PointLoadContext.ResetLoadValues(false);
            }
        }
    }
}
