/*
 * Drives the select-scope display options: a display options model for ScopeType.Select, plus
 * previous/next stepping through the model's load case definitions. The chosen load case lives in
 * SelectedLoadCase and is mirrored into the active editor's render options as
 * NodesLoadCasePointLoadColorFilter; the link runs both ways. Activate fills the filter when it is
 * blank and then reads the selection back from it. ProjectContextModelChanged reads it back
 * without writing anything. Changing SelectedLoadCase through the property writes the filter,
 * refreshes command states and redraws the active editor viewport. Active viewport, model and undo
 * manager events keep the editor context and command states current.
 */
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using Telerik.Windows.Controls;
using System;
using System.ComponentModel;
using System.Linq;

namespace MeldaZa.Products.Mats.Editor.Select
{
    internal sealed class SelectScopeDisplayOptionsViewModel : MatsViewModelBase<ISelectScopeDisplayOptionsView>, ISelectScopeDisplayOptionsViewModel
    {
        #region Fields

        /// <summary>
        /// Supplies the load case currently chosen in the point load editor. Activate uses it to
        /// seed an empty color filter.
        /// </summary>
        private readonly IPointLoadEditorContext pointLoadEditorContext;
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        private LoadCaseDefinitionModel selectedLoadCase;

        #endregion

        #region Properties

        public IDisplayOptionsViewModel DisplayOptionsViewModel { get; }

        /// <summary>
        /// Assigning only raises change notifications for this property and ViewportRenderOptions.
        /// Both are always read back from the active editor, so bindings re-query them.
        /// </summary>
        public IEditorContext EditorContext
        {
            get => Services.Viewports?.ActiveEditor.EditorContext;
            set
            {
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(ViewportRenderOptions));
            }
        }

        #endregion

        #region Commands

        public DelegateCommand GoToPreviousLoadCommand { get; }

        public DelegateCommand GoToNextLoadCommand { get; }

        #endregion

        #region Constructors

        public SelectScopeDisplayOptionsViewModel(Lazy<ISelectScopeDisplayOptionsView> view, IViewModelServices services,
            IPointLoadEditorContext pointLoadEditorContext, IContextsSelectStateInvalidator contextsSelectStateInvalidator,
            IDisplayOptionsViewModelFactory displayOptionsViewModelFactory) : base(view, services)
        {
            // Only the factory is null-checked here, because it is dereferenced immediately; the
            // other dependencies are stored as given.
            if (displayOptionsViewModelFactory == null)
            {
                throw new ArgumentNullException(nameof(displayOptionsViewModelFactory));
            }

            this.pointLoadEditorContext = pointLoadEditorContext;
            DisplayOptionsViewModel = displayOptionsViewModelFactory.Create(ScopeType.Select);
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;

            GoToPreviousLoadCommand = new DelegateCommand(ExecuteGoToPreviousLoadCommand, CanExecuteGoToPreviousLoadCommand);
            GoToNextLoadCommand = new DelegateCommand(ExecuteGoToNextLoadCommand, CanExecuteGoToNextLoadCommand);

            // These subscriptions keep the editor context, the selected load case and the command
            // states in step with viewport switches, model changes and undo/redo.
            Services.Viewports.ActiveViewportChanged += ViewportsActiveViewportChanged;
            Services.ProjectContext.ModelChanged += ProjectContextModelChanged;
            Services.UndoManager.PropertyChanged += UndoManager_PropertyChanged;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Points EditorContext at the active editor viewport. If that viewport has no render
        /// options, it returns before touching the filter.
        /// </summary>
        public void Activate()
        {
            if (Services.Viewports.ActiveViewport is IModelEditorViewport activeViewport)
            {
                EditorContext = activeViewport.EditorContext;
            }

            if (ViewportRenderOptions == null)
            {
                return;
            }

            // This only runs when the filter is blank. In that case it uses the point load
            // editor's load case, or else the first definition. Example: filter "", no point load
            // case, first definition "LC1" gives filter "LC1".
            if (string.IsNullOrWhiteSpace(ViewportRenderOptions.NodesLoadCasePointLoadColorFilter))
            {
                string actuaLoadCase = ViewportRenderOptions.NodesLoadCasePointLoadColorFilter;
                string selectedLoadCase = pointLoadEditorContext.SelectedLoadCase?.Case
                                          ?? Project.Model.LoadCaseDefinitions.FirstOrDefault()?.Case;

                // if text colors filter is empty, it needs to be setting up with load case stored into selection
                if (!string.Equals(actuaLoadCase, selectedLoadCase))
                {
                    ViewportRenderOptions.NodesLoadCasePointLoadColorFilter = selectedLoadCase;
                }
            }

            // synchronize toolbar buttons with colr filter stored in context above that
            SelectedLoadCase = Project.Model.LoadCaseDefinitions
                .FirstOrDefault(item => item.Case.Equals(ViewportRenderOptions.NodesLoadCasePointLoadColorFilter));
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Also refreshes the can-execute state of both navigation commands, which depend on the
        /// selected load case's position in the list.
        /// </summary>
        protected override void InvalidateCommands()
        {
            base.InvalidateCommands();

            GoToNextLoadCommand.InvalidateCanExecute();
            GoToPreviousLoadCommand.InvalidateCanExecute();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Undo and redo can change the load case list, so the navigation buttons are re-evaluated
        /// on any undo manager property change.
        /// </summary>
        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateCommands();
        }

        /// <summary>
        /// Skipped in command-line mode.
        /// </summary>
        private void ProjectContextModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (Services.SettingsManager.RuntimeSettings.IsCommandline)
            {
                return;
            }

            // Writes the backing field instead of the property. This way a model change only
            // re-reads the selection from the filter and does not write the filter back or trigger
            // a redraw. If nothing matches, it falls back to the first definition, or null when
            // there are none.
            selectedLoadCase = Project.Model.LoadCaseDefinitions.FirstOrDefault(item =>
                                   item.Case.Equals(ViewportRenderOptions?.NodesLoadCasePointLoadColorFilter)) ??
                               Project.Model.LoadCaseDefinitions.FirstOrDefault();

            RaisePropertyChanged(nameof(SelectedLoadCase));
            InvalidateCommands();
        }
        
        private void ViewportsActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
        {
            EditorContext = (e.NewViewport as IModelEditorViewport)?.EditorContext;
        }

        /// <summary>
        /// Does nothing while the project model is being changed or when the active viewport is not
        /// a model editor.
        /// </summary>
        private void RedrawAfterPropertyChange()
        {
            if (!EditorContext.ProjectContext.IsModelBeingChanged())
            {
                if (Services.Viewports.ActiveViewport is IModelEditorViewport viewport)
                {
                    // The order matters. Load cases for area and point loads are synchronised
                    // first. Then Verify prunes the selection before State.Invalidate recounts it
                    // from the managers, and only after that are contexts invalidated and the
                    // viewport redrawn with the new filter.
                    contextsSelectStateInvalidator.SynchronizeLoadCaseForAreaLoads(EditorContext, null);
                    contextsSelectStateInvalidator.SynchronizeLoadCaseForPointLoads(EditorContext, null);

                    EditorContext.Selection.Verify();
                    EditorContext.Selection.State.Invalidate();

                    contextsSelectStateInvalidator.Invalidate(EditorContext, false);

                    viewport.Renderer.RedrawAll(true, true);
                    viewport.Renderer.DynamicDimensionsRenderer.Invalidate();
                }
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Null when there is no active viewport, when it is not a model editor, or when its editor
        /// context is missing.
        /// </summary>
        public MatsRenderOptions ViewportRenderOptions => (Services.Viewports.ActiveViewport as IModelEditorViewport)?.EditorContext?.RenderOptions;

        public LoadCaseDefinitionModel SelectedLoadCase
        {
            get => selectedLoadCase;
            set
            {
                // The rest runs only when SetProperty reports that the value really changed.
                if (SetProperty(ref selectedLoadCase, value))
                {
                    // The filter is not written back while the model is being changed.
                    // ProjectContextModelChanged then re-syncs from the existing filter.
                    if (!Services.ProjectContext.IsModelBeingChanged())
                    {
                        ViewportRenderOptions.NodesLoadCasePointLoadColorFilter = selectedLoadCase?.Case;
                    }

                    InvalidateCommands();
                    RedrawAfterPropertyChange();
                }
            }
        }

        #endregion

        #region Commands implementation

        private bool CanExecuteGoToPreviousLoadCommand(object parameter)
        {
            if (Project.Model == null)
            {
                return false;
            }

            // IndexOf gives -1 for a null or absent selection, so the first entry and a missing
            // selection both disable Previous.
            int index = Project.Model.LoadCaseDefinitions.IndexOf(SelectedLoadCase);
            return index > 0;
        }

        private void ExecuteGoToPreviousLoadCommand(object parameter)
        {
            int index = Project.Model.LoadCaseDefinitions.IndexOf(SelectedLoadCase);
            if (index > 0)
            {
                SelectedLoadCase = Project.Model.LoadCaseDefinitions[index - 1];
            }
        }

        /// <summary>
        /// Example with 3 definitions: index 1 enables Next and index 2 disables it. A missing
        /// selection (-1) keeps Next enabled, and executing it selects entry 0. An empty list gives
        /// -1 &lt; -1, which is false.
        /// </summary>
        private bool CanExecuteGoToNextLoadCommand(object parameter)
        {
            if (Project.Model == null)
            {
                return false;
            }

            int index = Project.Model.LoadCaseDefinitions.IndexOf(SelectedLoadCase);
            return index < Project.Model.LoadCaseDefinitions.Count - 1;
        }

        private void ExecuteGoToNextLoadCommand(object parameter)
        {
            int index = Project.Model.LoadCaseDefinitions.IndexOf(SelectedLoadCase);
            // The bound is checked again because Execute can be invoked without a prior CanExecute
            // check.
            if (index < (Project.Model.LoadCaseDefinitions.Count - 1))
            {
                SelectedLoadCase = Project.Model.LoadCaseDefinitions[index + 1];
            }
        }

        #endregion
    }
}
