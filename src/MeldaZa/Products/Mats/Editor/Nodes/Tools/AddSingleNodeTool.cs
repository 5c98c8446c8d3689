/*
 * Adds nodes to the model in two ways. A click, or a coordinate committed in dynamic input, adds
 * one node at the snapped point. While the structural grid is visible, pressing and dragging away
 * from the press point draws a selection box whose grid points all become nodes on release.
 * Mouse-down records the press point, mouse-move decides whether the gesture has become a box, and
 * mouse-up performs the add and then cancels, returning the tool to idle. Points that already hold
 * a node are skipped, the limits service is asked before nodes are created, and each add runs as
 * an undoable action followed by a snapping-cache refresh and redraw.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Application.Misc;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Nodes.Tools
{
    internal sealed class AddSingleNodeTool : BaseAddTool, IMatsEditorTool, IAddSingleNodeTool
    {
        /// <summary>
        /// Point typed through dynamic input; set to null on mouse move so the preview follows the
        /// cursor again.
        /// </summary>
        private Point3D insertionPoint;
        private Point3D firstPoint;
        /// <summary>
        /// Screen-space press point; the box is drawn in screen coordinates from here to the
        /// cursor.
        /// </summary>
        private System.Drawing.Point firstScreenPoint;

        /// <summary>
        /// Last box drawn by the overlay, in screen coordinates; mouse-up reads it to collect grid
        /// points, so it reflects the last redraw before release.
        /// </summary>
        private RectangleF selectionBox;
        private ToolState state;
        private readonly IMatsLimitsService matsLimitsService;

        public AddSingleNodeTool(IToolServices services, IMatsLimitsService matsLimitsService) : base(services)
        {
            this.matsLimitsService = matsLimitsService;
        }

        #region IPlanarTool Implementation

        public override void OnActivated()
        {
            base.OnActivated();

            // The insertion prompt is set up only when the dynamic input setting is on.
            if (EditorContext.Settings.DynamicInput.Enabled)
            {
                SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true);
            }
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            DeactivateDynamicInput();
            // Cancel also clears the press point and returns to idle, so a drag in progress is
            // dropped.
            Cancel();
            Editor.Invalidate();
        }

        public override void Cancel()
        {
            base.Cancel();
            DoCancel();
            insertionPoint = null;
        }

        public override void HandleKeyUp(KeyEventArgs args)
        {
            base.HandleKeyUp(args);

            if (args.Key == Key.Escape)
            {
                // Escape on release always switches to selection mode, whatever the state.
                Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        public override void HandleMouseMove(System.Windows.Input.MouseEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (!CanHandleUserInput(false))
            {
                return;
            }

            // Dynamic input is hidden while a box is being dragged.
            if (state == ToolState.FirstPointSelected)
            {
                DeactivateDynamicInput();
            }

            // Dynamic input is set up again once the tool is idle and the input is not active, for
            // example after a drag has ended.
            if (EditorContext.Settings.DynamicInput.Enabled &&
                Editor.DynamicInput.Config.Enabled &&
                !Editor.DynamicInput.Config.Active && state == ToolState.Iddle)
            {
                SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true);
            }

            // A press becomes a box drag only with the grid visible and once the cursor has left
            // the press point; otherwise the release adds a single node.
            if (IsStructuralGridVisible &&
                 state == ToolState.Iddle && firstPoint != null && HasUserMovedMouse(firstPoint, planePosition))
            {
                state = ToolState.FirstPointSelected;
            }

            Viewports.InvalidateCurrent();
        }

        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (planePosition == null || !CanHandleUserInput(false))
            {
                return;
            }

            planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);

            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            if (state == ToolState.Iddle)
            {
                // When idle, a single-node preview follows the typed point if there is one, else
                // the snapped cursor.
                DrawSingleNode(insertionPoint ?? planePosition);
                if (insertionPoint != null)
                {
                    DrawInsertionPoint(insertionPoint);
                }
            }
            else if (state == ToolState.FirstPointSelected)
            {
                // The drawn box is kept for mouse-up to use.
                selectionBox = ToolsHelper.DrawSelectionBox(firstScreenPoint, screenPosition, Editor, Editor.renderContext, Renderer);
            }
        }

        public override void HandleMouseDown(System.Windows.Input.MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (!CanHandleUserInput(true) || TryCancel(args) || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // Clears any box left from an earlier drag so a plain click cannot reuse it.
            selectionBox = new RectangleF();

            if (state == ToolState.Iddle)
            {
                // Only a press on an idle tool records a new press point.
                firstPoint = planePosition;
                firstScreenPoint = screenPosition;
            }
        }

        public override void HandleMouseUp(System.Windows.Input.MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            if (!CanHandleUserInput(true) || TryCancel(args) || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            planePosition = PerformSnap(SnapItemType.All, planePosition);

            if (state == ToolState.Iddle)
            {
                planePosition = PerformSnap(SnapItemType.All, planePosition);
                // A plain click adds one node at the snapped position through the same path as
                // typed coordinates.
                HandleInputPoint(planePosition);
            }
            else if (state == ToolState.FirstPointSelected && HasUserMovedMouse(firstPoint, planePosition))
            {
                // Only structural-grid points inside the last drawn box are collected, and only
                // when the release is away from the press point.
                var nodes = EditorContext.Snapping.GetPointsInBox(SnapItemType.StructuralGrid, selectionBox);
                // An empty box, or a count the limits service refuses, adds nothing; the Cancel
                // below still ends the drag.
                if (nodes.Any() && matsLimitsService.CanAddNodes(nodes.Count))
                {
                    // Ids come from one starting value and increase only for nodes actually
                    // created; if it returns 12 and three of five points are free, those nodes get
                    // 12, 13 and 14.
                    int nodeId = this.Project.Model.GetNewNodeId();

                    UndoAction.Run(UndoManager, () =>
                    {
                        // The lambda reports whether any node was created; existing nodes found at
                        // grid points are left unchanged.
                        bool result = false;

                        foreach (var point in nodes)
                        {
                            NodeModel node = EditorContext.Snapping.GetExistingNode(point);

                            if (node == null)
                            {
                                Point geometry = new Point(point.X, point.Y);
                                node = this.Project.Model.CreateNewNode();
                                node.Id = nodeId++;
                                node.Location = geometry;
                                node.UndoEnabled = true;
                                this.Project.Model.Nodes.Add(node);
                                result = true;
                            }
                        }

                        return result;
                    });

                    // Redraws the nodes, returns to idle and refreshes snapping before the
                    // model-change step.
                    CompleteEdition();
                }
            }

            // Every left release that gets past the guard ends the gesture here, clearing the
            // press point and state.
            Cancel();
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            args.SnappedPoint = PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);

            args.Handled = HandleInputPoint(args.Point, true);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            Editor.DynamicInput.ShouldFollowInsertionPoint = true;
            base.HandleDynamicInputCoordinateChange(args);
            insertionPoint = args.Point;
            Editor.Invalidate();
        }

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            // Find existing node at this location
            Point3D nodePoint = EditorContext.Snapping.SnapToNode(point);
            // The existing-node lookup uses the node-snapped point, but a new node is placed at
            // the unsnapped input point, using only its X and Y.
            NodeModel node = this.Project.Model.FindNode(nodePoint);

            // Returns false, adding nothing, when a node already exists there or the limits
            // service refuses one more.
            if (node == null && matsLimitsService.CanAddNodes(1))
            {
                var geometry = new Point(point.X, point.Y);

                // Create new node at given point
                node = this.Project.Model.CreateNewNodeWithId();
                node.Location = geometry;
                node.UndoEnabled = true;

                // Only adding to the collection runs inside the undo action; the node is built
                // beforehand.
                UndoAction.Run(UndoManager, () =>
                {
                    this.Project.Model.Nodes.Add(node);
                });

                // The snapping cache is refreshed so the new node becomes a snap target.
                EditorContext.Snapping.Cache.UpdateSnappingCache(this.Project);
                Renderer.RedrawNodesAndAssignments();

                this.Project.Model.PostModelChangeAction(Services.Renderer);

                return true;
            }

            return false;
        }

        #endregion

        #region Private members

        private void DoCancel()
        {
            // Shared by Cancel and CompleteEdition to return the tool to idle with no press point.
            firstPoint = null;
            state = ToolState.Iddle;
        }

        private void CompleteEdition()
        {
            Renderer.NodesRenderer.Render();
            Renderer.Invalidate();
            DoCancel();

            EditorContext.Snapping.Cache.UpdateSnappingCache(this.Project);

            this.Project.Model.PostModelChangeAction(Services.Renderer);
        }

        private enum ToolState
        {
            Iddle,
            FirstPointSelected
        }

        #endregion
    }
}
