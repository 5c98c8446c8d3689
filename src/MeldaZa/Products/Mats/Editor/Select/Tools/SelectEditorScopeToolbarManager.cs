/*
 * Runs the select editor's toolbar. Each select-scope tool is wrapped in a ToolWrapper, and each
 * wrapper's enabled state follows the current selection. Message-bus toggle requests are routed to
 * the matching wrapper, and the current selection can be deleted through a command. The
 * constructor subscribes one handler to the four editor selection-changed events, so any selection
 * change re-runs RefreshToolStates. Activate makes SelectWrapper the active parent tool and hooks
 * AnySelectionCleared so that a running move is cancelled. Deactivate unhooks it again.
 */
using System.Linq;
using Telerik.Windows.Controls;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    internal sealed class SelectEditorScopeToolbarManager : ScopeToolbarManager, ISelectEditorScopeToolbarManager
    {
        /// <summary>
        /// These tool references are kept so that MessageBusToggleToolRequested can match an
        /// incoming request's tool by reference and pick the wrapper built around the same
        /// instance.
        /// </summary>
        private readonly IVerticalNodesAlignmentTool verticalAlignmentTool;
        private readonly IEditorService editorService;
        private readonly IHorizontalNodesAlignmentTool horizontalAlignmentTool;
        private readonly IMergeSlabsTool mergeSlabsTool;
        private readonly ISplitSlabsTool splitSlabsTool;
        private readonly IOffsetSlabsTool offsetSlabsTool;
        private readonly ISelectObjectsTool selectObjectsTool;
        private readonly IMoveModelTool moveModelTool;
        private readonly ICopyModelTool copyModelTool;
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;

        public SelectEditorScopeToolbarManager(
            IViewportsManager context,
            IMessageBus messageBus,
            IVerticalNodesAlignmentTool verticalAlignmentTool,
            IEditorService editorService,
            IHorizontalNodesAlignmentTool horizontalAlignmentTool,
            IMergeSlabsTool mergeSlabsTool,
            ISplitSlabsTool splitSlabsTool,
            IOffsetSlabsTool offsetSlabsTool,
            ISelectObjectsTool selectObjectsTool,
            IMoveModelTool moveModelTool, 
            ICopyModelTool copyModelTool,
            IContextsSelectStateInvalidator contextsSelectStateInvalidator)
            : base(context, messageBus)
        {
            this.verticalAlignmentTool = verticalAlignmentTool;
            this.editorService = editorService;
            this.horizontalAlignmentTool = horizontalAlignmentTool;
            this.mergeSlabsTool = mergeSlabsTool;
            this.splitSlabsTool = splitSlabsTool;
            this.offsetSlabsTool = offsetSlabsTool;
            this.selectObjectsTool = selectObjectsTool;
            this.moveModelTool = moveModelTool;
            this.copyModelTool = copyModelTool;
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            // CanExecuteDeleteCommand tests the selection, and RefreshToolStates calls
            // InvalidateCanExecute so that anything bound to this command asks again after each
            // selection change.
            this.DeleteCommand = new DelegateCommand(this.ExecuteDeleteCommand, this.CanExecuteDeleteCommand);

            this.AlignHorizontallyWrapper = new ToolWrapper(horizontalAlignmentTool);
            this.AlignVerticallyWrapper = new ToolWrapper(verticalAlignmentTool);
            this.MergeWrapper = new ToolWrapper(mergeSlabsTool);
            this.SplitWrapper = new ToolWrapper(splitSlabsTool);
            this.OffsetWrapper = new ToolWrapper(offsetSlabsTool);
            // The select wrapper is passed as the parent in ExecuteActivateToolWithChildren, and
            // it is flagged so the UI cannot deactivate it.
            this.SelectWrapper = new ToolWrapper(selectObjectsTool) { CanDeactivateFromUI = false };
            this.MoveWrapper = new ToolWrapper(moveModelTool);
            this.CopyWrapper = new ToolWrapper(copyModelTool);
            // The four selection-changed events share one handler, so a change to piles, columns,
            // slabs or nodes each triggers a full RefreshToolStates.
            messageBus.ToggleToolRequested += this.MessageBusToggleToolRequested;
            messageBus.EditorPilesSelectionChanged += this.MessageBus_EditorSelectionChanged;
            messageBus.EditorColumnsSelectionChanged += this.MessageBus_EditorSelectionChanged;
            messageBus.EditorSlabsSelectionChanged += this.MessageBus_EditorSelectionChanged;
            messageBus.EditorNodesSelectionChanged += this.MessageBus_EditorSelectionChanged;
            messageBus.DeleteSelectedObjectsRequested += this.MessageBus_DeleteSelectedObjectsRequested;
            
        }

        /// <summary>
        /// Mirror, Rotate and Delete wrappers are created without a tool; Mirror and Rotate are set
        /// disabled on every refresh, and Delete only follows the selection.
        /// </summary>
        public ToolWrapper  MirrorWrapper { get; } = new ToolWrapper();

        public ToolWrapper RotateWrapper { get; } = new ToolWrapper();

        public ToolWrapper DeleteWrapper { get; } = new ToolWrapper();

        public ToolWrapper SelectWrapper { get; }

        public ToolWrapper MoveWrapper { get; }

        public ToolWrapper CopyWrapper { get; }
        public ToolWrapper OffsetWrapper { get; }
        public ToolWrapper MergeWrapper { get; }
        public ToolWrapper SplitWrapper { get; }
        public ToolWrapper AlignVerticallyWrapper { get; }
        public ToolWrapper AlignHorizontallyWrapper { get; }
        public DelegateCommand DeleteCommand { get; }

        public override void Activate()
        {
            base.Activate();
            // Activation goes through the same path as a toolbar click, with SelectWrapper as the
            // tool, so its children are set up around it.
            this.ExecuteActivateToolCommand(SelectWrapper);
            if (this.Context != null)
            {
                // The handler is removed before it is added, so calling Activate twice leaves one
                // subscription instead of cancelling the move twice per clear.
                this.Context.Selection.AnySelectionCleared -= this.Selection_AnySelectionCleared;
                this.Context.Selection.AnySelectionCleared += this.Selection_AnySelectionCleared;
            }
        }

        public override void Deactivate()
        {   
            base.Deactivate();
            if (this.Context != null)
            {
                this.Context.Selection.AnySelectionCleared -= this.Selection_AnySelectionCleared;
            }
        }

        protected override void RefreshToolStates()
        {
            base.RefreshToolStates();
            // Move, Delete and Copy all depend only on whether anything at all is selected,
            // regardless of type.
            var anyObjectSelected = this.Context.Selection.AnyObjectSelected();
            this.MoveWrapper.IsEnabled = anyObjectSelected;
            // Each DisableChildIfWrapperDisabled call follows the IsEnabled assignment it depends
            // on, so it sees the new value.
            this.DisableChildIfWrapperDisabled(MoveWrapper);

            this.DeleteWrapper.IsEnabled = anyObjectSelected;
            this.CopyWrapper.IsEnabled = this.Context.Selection.AnyObjectSelected();
            this.DisableChildIfWrapperDisabled(CopyWrapper);
            
            this.MirrorWrapper.IsEnabled = false;
            this.DisableChildIfWrapperDisabled(MirrorWrapper);
            this.RotateWrapper.IsEnabled = false;
            this.DisableChildIfWrapperDisabled(RotateWrapper);

            // Both alignment tools need at least one selected node, while the slab tools below
            // depend on the count of selected slabs.
            this.AlignHorizontallyWrapper.IsEnabled = this.Context.Selection.Nodes.Any;
            this.DisableChildIfWrapperDisabled(AlignHorizontallyWrapper);

            this.AlignVerticallyWrapper.IsEnabled = this.Context.Selection.Nodes.Any;
            this.DisableChildIfWrapperDisabled(AlignVerticallyWrapper);
            
            // Merge needs two or more slabs, Offset exactly one, and Split at least one; with 2
            // slabs selected, Merge and Split are enabled and Offset is disabled.
            this.MergeWrapper.IsEnabled = this.Context.Selection.Slabs.SelectedObjects.Count > 1;
            this.DisableChildIfWrapperDisabled(MergeWrapper);

            this.OffsetWrapper.IsEnabled = this.Context.Selection.Slabs.SelectedObjects.Count == 1;
            this.DisableChildIfWrapperDisabled(OffsetWrapper);

            this.SplitWrapper.IsEnabled = this.Context.Selection.Slabs.SelectedObjects.Any();
            this.DisableChildIfWrapperDisabled(SplitWrapper);

            this.DeleteCommand.InvalidateCanExecute();
        }

        protected override void ExecuteActivateToolCommand(object parameter)
        {
            if (!(parameter is ToolWrapper tool))
                return;

            // These seven wrappers are the children placed under SelectWrapper; Mirror, Rotate and
            // Delete are not among them.
            ToolWrapper[] childrenTools = new ToolWrapper[]
            {
                MoveWrapper, SplitWrapper, CopyWrapper, OffsetWrapper, MergeWrapper, AlignVerticallyWrapper, 
                AlignHorizontallyWrapper
            };
            // With this list empty, the Any check below is false for every tool, so focus is not
            // moved to the editor.
            ToolWrapper[] nonDeactivateChildrenTools = { };
            ExecuteActivateToolWithChildren(tool, nonDeactivateChildrenTools, childrenTools, SelectWrapper);
            
            if (nonDeactivateChildrenTools.Any(item => item == tool))
                EditorViewport.Editor.Focus();
        }

        private void Selection_AnySelectionCleared(object sender, System.EventArgs e)
        {
            // Clearing the selection leaves a move with nothing to move, so it is cancelled if the
            // wrapper is selected or the tool reports itself enabled; the cast holds because
            // SelectObjectsTool registers the move tool as an IChildMatsEditorTool.
            if (this.MoveWrapper.IsSelected || ((IChildMatsEditorTool)this.MoveWrapper.Tool).IsEnabled)
                this.MoveWrapper.Tool.Cancel();
        }

        private void MessageBus_EditorSelectionChanged(object sender, System.EventArgs e)
        {
            this.RefreshToolStates();
        }

        private void MessageBus_DeleteSelectedObjectsRequested(object sender, System.EventArgs e)
        {
            // A bus delete request goes through the command, so the empty-selection guard in
            // ExecuteDeleteCommand still applies.
            this.DeleteCommand.Execute(null);
        }

        private void MessageBusToggleToolRequested(object sender, RequestToggleToolEventArgs e)
        {
            // Requests are matched by reference, and the first match activates its wrapper and
            // returns; a tool that matches none of the seven, including the select tool itself, is
            // ignored.
            if (e.Tool == this.verticalAlignmentTool)
            {
                ExecuteActivateToolCommand(this.AlignVerticallyWrapper);
                return;
            }

            if (e.Tool == this.horizontalAlignmentTool)
            {
                ExecuteActivateToolCommand(this.AlignHorizontallyWrapper);
                return;
            }

            if (e.Tool == this.mergeSlabsTool)
            {
                ExecuteActivateToolCommand(this.MergeWrapper);
                return;
            }

            if (e.Tool == this.offsetSlabsTool)
            {
                ExecuteActivateToolCommand(this.OffsetWrapper);
                return;
            }

            if (e.Tool == this.splitSlabsTool)
            {
                ExecuteActivateToolCommand(this.SplitWrapper);
                return;
            }
            
            if (e.Tool == this.moveModelTool)
            {
                ExecuteActivateToolCommand(this.MoveWrapper);
                return;
            }
            
            if (e.Tool == this.copyModelTool)
            {
                ExecuteActivateToolCommand(this.CopyWrapper);
            }
        }

        private bool CanExecuteDeleteCommand(object parameter)
        {
            return this.Context.Selection.AnyObjectSelected();
        }

        private void ExecuteDeleteCommand(object parameter)
        {
            // This guard repeats CanExecuteDeleteCommand because Execute can be called directly,
            // as the bus handler does.
            if (!this.Context.Selection.AnyObjectSelected())
                return;
            
            // The deletion and the cancel of the active tool run together inside one
            // editorService.Edit call, after the deleted objects are gone from the selection.
            editorService.Edit(() =>
            {
                MatsModelHelper.DeleteCurrentSelection(this.Context, this.contextsSelectStateInvalidator);
                this.ActiveTool?.Tool?.Cancel();
            });

            // Redraw, refresh and the four notifications come after the edit, so listeners see the
            // post-deletion model and selection.
            this.Viewports.Renderer.RedrawAll();
            this.RefreshToolStates();
            this.MessageBus.NotifyEditorNodesSelectionChanged();
            this.MessageBus.NotifyEditorPilesSelectionChanged();
            this.MessageBus.NotifyEditorColumnsSelectionChanged();
            this.MessageBus.NotifyEditorSlabsSelectionChanged();
        }
    }
}
