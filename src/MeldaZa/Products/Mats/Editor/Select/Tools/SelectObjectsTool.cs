/*
 * Serves as the select tool of the select editor. Each input and lifecycle call is passed first to
 * the BaseToolWithChildren base and then to a MultiToolManager. That manager combines a main
 * selection implementation with vertex-moving and slab-edge-offsetting implementations. The Delete
 * key is handled here and is not forwarded to the manager. Property changes on the undo manager
 * make the manager refresh its tools' contexts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using static devDept.Eyeshot.Environment;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    internal sealed class SelectObjectsTool : BaseToolWithChildren, IMatsEditorTool, ISelectObjectsTool
    {
        /// <summary>
        /// Passed to MatsModelHelper.DeleteCurrentSelection so that deleting on the Delete key can
        /// update the selection state of the editor contexts.
        /// </summary>
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        /// <summary>
        /// Receives every forwarded call after the base class; it owns the main select
        /// implementation and its two child implementations.
        /// </summary>
        private readonly MultiToolManager manager;

        public SelectObjectsTool(
            IToolServices services,
            IMergeSlabsTool mergeSlabsTool,
            ISplitSlabsTool splitSlabsTool,
            IOffsetSlabsTool offsetSlabsTool,
            IVerticalNodesAlignmentTool verticalNodesAlignmentTool,
            IHorizontalNodesAlignmentTool horizontalNodesAlignmentTool,
            ICopyModelTool copyModelTool,
            IMoveModelTool moveModelTool,
            IContextsSelectStateInvalidator contextsSelectStateInvalidator,
            IModelClipboardService clipboardService,
            MeldaZa.Products.Mats.Core.API.IMatsLimitsService matsLimitsService)
            : base(services)
        {
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            // Six child tools are registered with the base class; the copy tool is given only to
            // the select implementation and is not in this list.
            ChildTools.AddRange(new IChildMatsEditorTool[]
            {
                moveModelTool, mergeSlabsTool, 
                splitSlabsTool, offsetSlabsTool,
                verticalNodesAlignmentTool, horizontalNodesAlignmentTool
            });

            SelectObjectsToolImpl selectObjectsToolImpl = new SelectObjectsToolImpl(
                services, mergeSlabsTool, splitSlabsTool, 
                offsetSlabsTool, verticalNodesAlignmentTool, 
                horizontalNodesAlignmentTool,
                copyModelTool,
                moveModelTool, 
                contextsSelectStateInvalidator, 
                clipboardService, 
                matsLimitsService);
            OffsetSlabEdgeToolImpl offsetSlabEdgeToolImpl = new OffsetSlabEdgeToolImpl(services, moveModelTool);
            // The edge-offset and vertex-move implementations both receive the same move tool
            // instance that is registered as a child above.
            var moveVertexToolImpl = new MoveVertexToolImpl(services, moveModelTool);

            manager = new MultiToolManager(
                selectObjectsToolImpl, 
                new IMultiToolChild[] { moveVertexToolImpl,  offsetSlabEdgeToolImpl});

            // The handler ignores which property changed, so any undo-manager property change
            // invalidates the manager's tool contexts.
            UndoManager.PropertyChanged += UndoManager_PropertyChanged;
        }

        public override void Cancel()
        {
            // The base cancels its child tools first, then the manager cancels its own
            // implementations.
            base.Cancel();
            manager.Cancel();
        }

        public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);
            manager.HandleDrawOverlay(data, screenPosition, planePosition);
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);
            manager.HandleMouseDown(args, screenPosition, planePosition);
        }

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            manager.HandleMouseMove(args, screenPosition, planePosition);
        }

        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);
            manager.HandleMouseUp(args, screenPosition, planePosition);
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            manager.HandleDynamicInputCoordinateCommited(args);
        }

        public override void HandleKeyUp(KeyEventArgs args)
        {
            // While one of the manager's tools is mid-operation, the base key-up handling is
            // skipped, but the manager still receives every key-up.
            if (!manager.IsAnyToolWorking())
            {
                base.HandleKeyUp(args);
            }
            manager.HandleKeyUp(args);
        }

        public override void HandleChangedState()
        {
            base.HandleChangedState();
            manager.HandleChangedState();
        }

        public override void HandleKeyDown(KeyEventArgs args)
        {
            base.HandleKeyDown(args);
            // Delete is consumed here: it returns early even with nothing selected, so the manager
            // never sees the Delete key.
            if (args.Key == Key.Delete)
            {
                if (!EditorContext.Selection.AnyObjectSelected())
                    return;

                // Unlike the toolbar's delete command, the cancel, the four notifications and the
                // redraw all run inside the edit call here.
                this.Services.Editor.Edit(() =>
                {
                    MatsModelHelper.DeleteCurrentSelection(this.EditorContext, this.contextsSelectStateInvalidator);
                    // Cancel also reaches the manager, so an in-progress vertex move or edge
                    // offset ends along with the deleted objects.
                    this.Cancel();
                    Services.MessageBus.NotifyEditorNodesSelectionChanged();
                    Services.MessageBus.NotifyEditorSlabsSelectionChanged();
                    Services.MessageBus.NotifyEditorColumnsSelectionChanged();
                    Services.MessageBus.NotifyEditorPilesSelectionChanged();
                    Renderer.RedrawAll();
                });
                return;
            }

            // Every key other than Delete goes to the manager after the base handling.
            manager.HandleKeyDown(args);
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            base.HandleDynamicInputCoordinateSnapRequested(args);
            manager.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateChange(args);
            manager.HandleDynamicInputCoordinateChange(args);
        }

        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
            base.HandleDynamicInputCoordinateValidation(args);
            manager.HandleDynamicInputCoordinateValidation(args);
        }

        public override void OnActivated()
        {
            base.OnActivated();
            // The base is activated before the manager, and the same order is used for
            // deactivation below.
            manager.OnActivated();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            manager.OnDeactivated();
        }

        private void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            manager.InvalidateToolsContexts();
        }
    }
}
