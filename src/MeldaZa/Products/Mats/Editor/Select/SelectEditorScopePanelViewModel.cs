/*
 * Drives the select scope's side panel. It owns the toolbar and display options and lazily builds
 * four property editor view models (nodes, slabs, columns, piles), each bound to the matching
 * editor of its view, then starts or stops them together. The current editor context follows the
 * active viewport through an event. Every model change refreshes all properties, and an undo or
 * redo also clears the selection. Completed restraint edits redraw nodes and restraints only while
 * the panel is active, and tool requests from the scope are mapped to toolbar wrappers.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Columns;
using MeldaZa.Products.Mats.Editor.Nodes;
using MeldaZa.Products.Mats.Editor.Piles;
using MeldaZa.Products.Mats.Editor.Select.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Select
{
    internal sealed class SelectEditorScopePanelViewModel : MatsViewModelBase<ISelectEditorScopePanelView>,
                                                            ISelectEditorScopePanelViewModel
    {
        private readonly IPointLoadEditorContext pointLoadEditorContext;
        private readonly IAreaLoadEditorContext areaLoadEditorContext;
        private readonly IRestraintsEditorContext restraintsEditorContext;
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;
        /// <summary>
        /// Assigned from the active viewport whenever it changes, and null when that viewport is
        /// not a model editor viewport. Activate reads its render options, so a context is expected
        /// by the time the panel is activated.
        /// </summary>
        private IEditorContext editorContext;

        /// <summary>
        /// Each editor stays null until its property below is first read; after that the same
        /// instance is reused.
        /// </summary>
        private NodesPropertiesEditorViewModel nodesPropertiesEditor;
        private SlabPropertiesEditorViewModel slabPropertiesEditor;
        private ColumnPropertiesEditorViewModel columnPropertiesEditor;
        private PilePropertiesEditorViewModel pilePropertiesEditor;

        public SelectEditorScopePanelViewModel([NotNull] Lazy<ISelectEditorScopePanelView> view,
                                               [NotNull] IViewModelServices services,
                                               [NotNull] ISelectEditorScopeToolbarManager toolbar,
                                               [NotNull] ISelectScopeDisplayOptionsViewModel displayOptions,
                                               [NotNull] IPointLoadEditorContext pointLoadEditorContext,
                                               [NotNull] IAreaLoadEditorContext areaLoadEditorContext,
                                               [NotNull] IRestraintsEditorContext restraintsEditorContext,
                                               [NotNull] IContextsSelectStateInvalidator contextsSelectStateInvalidator,
                                               [NotNull] IDefinitionsMainViewModel definitionsMainViewModel)
            : base(view, services)
        {

            this.pointLoadEditorContext = pointLoadEditorContext;
            this.areaLoadEditorContext = areaLoadEditorContext;
            this.restraintsEditorContext = restraintsEditorContext;
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            this.definitionsMainViewModel = definitionsMainViewModel;

            Toolbar = toolbar;
            DisplayOptions = displayOptions;

            // These handlers stay registered while the panel is inactive too, so they run
            // regardless of activation; only the restraints handler checks IsActive.
            Project.ModelChanged += ProjectPropertyChanged;
            services.Viewports.ActiveViewportChanged += ViewportsActiveViewportChanged;
            restraintsEditorContext.EditionCompleted += RestraintsEditorContext_EditionCompleted;
        }

        public ISelectEditorScopeToolbarManager Toolbar { get; }

        public ISelectScopeDisplayOptionsViewModel DisplayOptions { get; }

        public IEditorContext EditorContext
        {
            get => editorContext;

            set => SetProperty(ref editorContext, value);
        }

        public NodesPropertiesEditorViewModel NodesPropertiesEditor
       {
           get
           {
              // The first read builds the editor and binds it to the restraints editor nested in
              // the view's nodes editor, so View must be available by then. IsInSelectMode is set
              // to true at creation.
              return nodesPropertiesEditor ?? (nodesPropertiesEditor = new NodesPropertiesEditorViewModel(Services, pointLoadEditorContext, restraintsEditorContext, definitionsMainViewModel, View.NodesPropertiesEditor.RestraintsPropertiesEditor, contextsSelectStateInvalidator) { IsInSelectMode = true });
          }
      }

      public SlabPropertiesEditorViewModel SlabPropertiesEditor
      {
          get
          {
              return slabPropertiesEditor ?? (slabPropertiesEditor = new SlabPropertiesEditorViewModel(Services, definitionsMainViewModel, areaLoadEditorContext, View.SlabPropertiesEditor) { IsInSelectMode = true });
          }
      }
        public ColumnPropertiesEditorViewModel ColumnPropertiesEditor
        {
            get
            {
                return columnPropertiesEditor ?? (columnPropertiesEditor = new ColumnPropertiesEditorViewModel(Services, definitionsMainViewModel, View.ColumnPropertiesEditor) { IsInSelectMode = true });
            }
        }

        public PilePropertiesEditorViewModel PilePropertiesEditor
        {
            get
            {
                return pilePropertiesEditor ?? (pilePropertiesEditor = new PilePropertiesEditorViewModel(Services, definitionsMainViewModel, View.PilePropertiesEditor) { IsInSelectMode = true });
            }
        }

        /// <summary>
        /// True from Activate until Deactivate. The restraints edition handler reads it to skip
        /// redraws while the panel is off.
        /// </summary>
        private bool IsActive
        {
            get;
            set;
        }

        public void Activate()
        {
            InitializeView();
            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();
            IsActive = true;

            // Each of these is deactivated again in Deactivate, except DisplayOptions, which is
            // only activated here.
            Toolbar.Activate();
            DisplayOptions.Activate();
            NodesPropertiesEditor.Activate();
            SlabPropertiesEditor.Activate();
            ColumnPropertiesEditor.Activate();
            PilePropertiesEditor.Activate();

            SetActiveViewportToRegularView();
			
            // Once the viewport is switched, the current editor context's render options are
            // forced to the select scope's display settings; EditorContext must be non-null at
            // this point.
            ForcedDisplayOptionsHelper.ForceDisplayOptions(EditorContext.RenderOptions, Services.Renderer, ScopeType.Select, true);
        }

        public void Deactivate()
        {
            // Any edit still pending in this view is committed or cancelled before the selection
            // is cleared and the editors are deactivated.
            Services.MouseAndKeyboard.CommitOrCancelEdition(View, true);

            InitializeView();

            // ClearAll reports whether anything was cleared, and only then is the selection change
            // rendered and the invalidator run. A null EditorContext counts as nothing cleared.
            if(EditorContext?.Selection.ClearAll() ?? false)
                SelectionRenderHelper.HandleSelectionChange(Services, contextsSelectStateInvalidator);

            IsActive = false;

            Toolbar.Deactivate();
            NodesPropertiesEditor.Deactivate();
            SlabPropertiesEditor.Deactivate();
            ColumnPropertiesEditor.Deactivate();
            PilePropertiesEditor.Deactivate();
        }

        public void ActivateTool(SelectToolType toolType)
        {
            // A tool type with no wrapper maps to null and the request is dropped.
            var tool = GetTool(toolType);
            if(tool != null)
                Toolbar.ActivateTool(tool);
        }

        public bool CanActivateTool(SelectToolType toolType)
        {
             // A tool is available only when it maps to a wrapper and that wrapper is enabled;
             // unmapped types give false.
             var tool = GetTool(toolType);
             return tool?.IsEnabled ?? false;
        }

        /// <summary>
        /// Maps each supported tool type to the toolbar wrapper for it, for example SlabsMerge to
        /// MergeWrapper. Any other value returns null.
        /// </summary>
        private Core.ToolWrapper GetTool(SelectToolType tool)
        {
            switch(tool)
            {               
                case SelectToolType.Move:
                    return Toolbar.MoveWrapper;                    

                case SelectToolType.Copy:
                    return Toolbar.CopyWrapper;

                case SelectToolType.SlabsMerge:
                    return Toolbar.MergeWrapper;                    

                case SelectToolType.SlabsOffset:
                    return Toolbar.OffsetWrapper;                    

                case SelectToolType.SlabsSplit:
                    return Toolbar.SplitWrapper;                    

                case SelectToolType.NodesAlignVertical:
                    return Toolbar.AlignVerticallyWrapper;                    

                case SelectToolType.NodesAlignHorizontal:
                    return Toolbar.AlignHorizontallyWrapper;
                    
                default:
                    return null;
            }            
        }

        private void RestraintsEditorContext_EditionCompleted(object sender, EventArgs e)
        {
            // Restraint edits can complete while another scope is active, and in that case they
            // trigger no redraw here.
            if(!IsActive)
                return;

            // Nodes and restraints are rendered again, and the renderer is invalidated afterwards
            // so the new output is redrawn.
            Services.Renderer.NodesRenderer.Render();
            Services.Renderer.RestraintsRenderer.Render();
            Services.Renderer.Invalidate();
        }

        private void ProjectPropertyChanged(object sender, ModelChangedEventArgs e)
        {
            // Every model change refreshes all bound properties first, whether or not it came from
            // undo or redo.
            RefreshAllProperties();

            // Only an undo or redo clears selections, and only when an editor context exists.
            if(!e.IsUndoRedo || EditorContext == null)
                return;

            // Each selection kind is cleared separately, and its own notification fires only if
            // that kind held something. For example, with only slabs selected, just the slabs
            // notification is sent.
            if(EditorContext.Selection.Nodes.ClearAll())
                Services.MessageBus.NotifyEditorNodesSelectionChanged();

            if(EditorContext.Selection.Piles.ClearAll())
                Services.MessageBus.NotifyEditorPilesSelectionChanged();

            if(EditorContext.Selection.Columns.ClearAll())
                Services.MessageBus.NotifyEditorColumnsSelectionChanged();

            if(EditorContext.Selection.Slabs.ClearAll())
                Services.MessageBus.NotifyEditorSlabsSelectionChanged();
        }

        private void ViewportsActiveViewportChanged(object sender, ActiveViewportChangedEventArgs e)
        {
            // A null viewport, or one that is not a model editor viewport, sets EditorContext to
            // null.
            var modelEditor = e.NewViewport as IModelEditorViewport;
            EditorContext = modelEditor?.EditorContext;
        }        
    }
}
