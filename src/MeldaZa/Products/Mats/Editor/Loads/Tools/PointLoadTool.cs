/*
 * Tool that places point loads on nodes for the load case selected in the point load context. A
 * click without a drag puts a load at the snapped point, first creating a node there if none
 * exists, the load is non-zero and the node limit allows one more. Pressing and dragging draws a
 * box in screen space and applies the load to every node whose projected location falls inside it.
 * The click path runs through Services.Editor.Edit and the drag path through UndoAction.Run; both
 * then refresh the snapping cache and re-render loads and nodes. Typed dynamic input coordinates
 * take the same path as a click.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using devDept.Eyeshot;
using devDept.Geometry;
using JetBrains.Annotations;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Resources;
using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.Products.Mats.Editor.Loads.Tools
{
    internal sealed class PointLoadTool : BaseToolWithCustomCursor, IPointLoadTool
    {
        private readonly IPointLoadEditorContext pointLoadContext;
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        private readonly IMatsLimitsService matsLimitsService;
        /// <summary>
        /// Plane position of the last press; null means there is no press anchor, and mouse moves
        /// measure drag distance from it.
        /// </summary>
        private Point3D firstPoint;
        /// <summary>
        /// Screen corner of the press, used as the fixed corner of the selection box.
        /// </summary>
        private Point firstScreenPoint;
        /// <summary>
        /// Point typed through dynamic input; each mouse move clears it, so the cursor takes over
        /// again.
        /// </summary>
        private Point3D insertionPoint;
        /// <summary>
        /// Screen rectangle from the last overlay pass during a drag; cleared on each press so an
        /// old box cannot select nodes.
        /// </summary>
        private RectangleF selectionBox;
        private ToolState state;

        public PointLoadTool(IToolServices services, IPointLoadPanelViewModel panel, IPointLoadEditorContextAddMode pointLoadContext, IContextsSelectStateInvalidator contextsSelectStateInvalidator, IMatsLimitsService matsLimitsService)
            : base(services)
        {
            this.pointLoadContext = pointLoadContext;
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            this.matsLimitsService = matsLimitsService;
            Panel = panel ?? throw new ArgumentNullException(nameof(panel));
        }

        [NotNull]
        public IPointLoadPanelViewModel Panel { get; }

        /// <summary>
        /// A null or blank case makes LoadCaseSelected false, which turns off all mouse and overlay
        /// handling.
        /// </summary>
        private string LoadCase => pointLoadContext.SelectedLoadCase?.Case;

        private bool LoadCaseSelected => !string.IsNullOrWhiteSpace(LoadCase);

        protected override void ChangeCursor()
        {
            SetCursor(MatsResources.Black_Arrow_Add_CursorData);
        }

        public override void Cancel()
        {
            base.Cancel();
            DoCancel();
            insertionPoint = null;
        }

        /// <summary>
        /// Ignored without a load case, during a cancel or for any button other than left. In idle
        /// state the press only records the anchor.
        /// </summary>
        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (!LoadCaseSelected || !CanHandleUserInput(true) || TryCancel(args) || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            selectionBox = default(RectangleF);

            if (state == ToolState.FirstPointSelected)
            {
                // Second point selected (click mouse).
                DeactivateDynamicInput();
            }
            else if (state == ToolState.Iddle)
            {
                // First point selected (press mouse
                firstPoint = planePosition;
                firstScreenPoint = screenPosition;
            }
        }

        /// <summary>
        /// Example: press and release without moving leaves the state Iddle, so the release point
        /// goes to HandleInputPoint. Press, move past the threshold and release gives
        /// FirstPointSelected, so the nodes in the box are loaded.
        /// </summary>
        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            if (!LoadCaseSelected || !CanHandleUserInput(true) || TryCancel(args) || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            if (state == ToolState.Iddle)
            {
                HandleInputPoint(planePosition);
            }
            else if (state == ToolState.FirstPointSelected && HasUserMovedMouse(firstPoint, planePosition))
            {
                var nodes = GetNodesInBox();

                // Nothing is edited when the box holds no nodes or the context reports an invalid
                // load.
                if (nodes.Any() && pointLoadContext.IsValid)
                {
                    UndoAction.Run(UndoManager, () => ApplyLoad(nodes));
                    EditorContext.SnappingCache.UpdateSnappingCache(Project);
                    RenderNodes();
                }

                DoCancel();
            }

            // The press anchor and drag state are always reset, so the next press starts a fresh
            // gesture.
            DoCancel();
        }

        /// <summary>
        /// The insertion point is dropped before the guard, so even an ignored move removes the
        /// typed-point marker.
        /// </summary>
        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (!LoadCaseSelected || !CanHandleUserInput(false))
            {
                return;
            }

            // The prompt is set up only when dynamic input is enabled in both settings and config,
            // is not already active and no drag is running.
            if (EditorContext.Settings.DynamicInput.Enabled && Editor.DynamicInput.Config.Enabled && !Editor.DynamicInput.Config.Active && state == ToolState.Iddle)
            {
                SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint);
            }

            if (state == ToolState.Iddle)
            {
                // A press followed by enough movement turns the gesture into a box selection; with
                // no anchor nothing changes.
                if (firstPoint != null && HasUserMovedMouse(firstPoint, planePosition))
                {
                    state = ToolState.FirstPointSelected;
                }

                Viewports.InvalidateCurrent();
            }
            else if (state == ToolState.FirstPointSelected && HasUserMovedMouse(firstPoint, planePosition))
            {
                Viewports.InvalidateCurrent();
            }
        }

        /// <summary>
        /// In idle state the overlay marks the node position for a single load; during a drag it
        /// draws the box and stores it in selectionBox for the mouse-up.
        /// </summary>
        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (!LoadCaseSelected || !CanHandleUserInput(false))
            {
                return;
            }

            planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);
            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            if (state == ToolState.Iddle)
            {
                planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);
                Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

                // Single node mouse indicator
                DrawSingleNode(insertionPoint ?? planePosition);

                if (insertionPoint != null)
                {
                    DrawInsertionPoint(insertionPoint);
                }
            }
            else if (state == ToolState.FirstPointSelected)
            {
                Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

                // Selection box
                selectionBox = ToolsHelper.DrawSelectionBox(firstScreenPoint, screenPosition, Editor, Editor.renderContext, Renderer);
            }
        }

        /// <summary>
        /// While the context disables keyboard events, even the base handling is skipped. Escape
        /// asks for selection mode only when no drag is running.
        /// </summary>
        public override void HandleKeyUp(KeyEventArgs args)
        {
            if (pointLoadContext.DisableKeyboardEvents)
            {
                return;
            }

            base.HandleKeyUp(args);

            // Escape cancels current tool if there is no other action going on
            if (args.Key == Key.Escape && state == ToolState.Iddle)
            {
                Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        /// <summary>
        /// The typed coordinate is snapped the same way as the mouse before the base handler sees
        /// it.
        /// </summary>
        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            args.SnappedPoint = PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        /// <summary>
        /// Handled reflects whether the point was applied, so a failed edit leaves the input
        /// unhandled.
        /// </summary>
        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            args.Handled = HandleInputPoint(args.Point, true);
        }

        /// <summary>
        /// The typed coordinate becomes the insertion point, and the redraw moves the marker to it.
        /// </summary>
        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            Editor.DynamicInput.ShouldFollowInsertionPoint = true;

            base.HandleDynamicInputCoordinateChange(args);

            insertionPoint = args.Point;

            Editor.Invalidate();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            DeactivateDynamicInput();
            Cancel();
        }

        /// <summary>
        /// The point is resolved in this order: node, then structural grid, then general snap, then
        /// the raw point. An invalid context returns true with no edit, which still counts as
        /// consumed input.
        /// </summary>
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            Point3D nodePoint = SnapToNodePoint(point);

            if (!pointLoadContext.IsValid)
            {
                return true;
            }

            if (nodePoint == null)
            {
                nodePoint = PerformSnap(SnapItemType.All, point) ?? point;
            }

            if (!Services.Editor.Edit(() =>
            {
                var actionPerformed = false;
                NodeModel node = MatsModelHelper.FindNode(Project.Model, nodePoint);

                if (node == null)
                {
                    // On an empty spot a node is created only for a non-zero load within the node
                    // limit; otherwise the edit reports failure.
                    if (pointLoadContext.IsNonZero() && matsLimitsService.CanAddNodes(1))
                    {
                        node = Project.Model.CreateNewNodeWithId();
                        node.Location = new DataPoint(nodePoint.X, nodePoint.Y);
                        Project.Model.Nodes.Add(node);
                        actionPerformed = true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // ApplyLoad comes first in the OR so it always runs, and creating a node still
                // counts as an action even if applying the load reports false.
                actionPerformed = ApplyLoad(node) || actionPerformed;

                return actionPerformed;
            }))
            {
                Cancel();
                return false;
            }

            EditorContext.SnappingCache.UpdateSnappingCache(Project);
            Cancel();
            RenderNodes();

            return true;
        }

        /// <summary>
        /// Synchronizing the load case after setup keeps the tool on the case the other editor
        /// contexts already use.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();

            if (EditorContext.Settings.DynamicInput.Enabled)
            {
                SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint);
            }

            contextsSelectStateInvalidator.SynchronizeLoadCaseForPointLoads(EditorContext, pointLoadContext);
        }

        /// <summary>
        /// An external state change drops any drag in progress and its anchor.
        /// </summary>
        public override void HandleChangedState()
        {
            base.HandleChangedState();
            firstPoint = null;
            state = ToolState.Iddle;
            Renderer.Invalidate();
        }

        private void DoCancel()
        {
            firstPoint = null;
            state = ToolState.Iddle;
        }

        /// <summary>
        /// Each node location is projected to screen space and tested against the box, so the
        /// result depends on the current view.
        /// </summary>
        private NodeModel[] GetNodesInBox()
        {
            return Project.Model.Nodes
                          .Where(item => selectionBox.Contains(ConvertPoint(item.Location)))
                          .ToArray();
        }

        /// <summary>
        /// Returns the context's report of whether any load was applied; the params form lets a
        /// single node or a boxed set share one path.
        /// </summary>
        private bool ApplyLoad(params NodeModel[] nodes)
        {
            return pointLoadContext.ApplyLoadTo(nodes);
        }

        private void RenderNodes()
        {
            Renderer.PointLoadsRenderer.Render();
            Renderer.NodesRenderer.Render();
            Renderer.Invalidate();
        }

        /// <summary>
        /// A node snap always wins. Grid snapping is skipped only when an active viewport exists
        /// and hides the grid; with no active viewport it still runs.
        /// </summary>
        private Point3D SnapToNodePoint(Point3D inputPoint)
        {
            Point3D node = EditorContext.Snapping.SnapToNode(inputPoint);

            if (node != null)
            {
                return node;
            }

            if (ActiveViewport != null && !ActiveViewport.EditorContext.RenderOptions.ShowGrid)
            {
                return null;
            }

            return EditorContext.Snapping.SnapToStructuralGrid(inputPoint);
        }

        /// <summary>
        /// Narrowed to float so the point can be tested with RectangleF.Contains.
        /// </summary>
        private PointF ConvertPoint(DataPoint point)
        {
            Point3D screenPoint = Editor.WorldToScreen(new Point3D(point.X, point.Y));

            return new PointF((float)screenPoint.X, (float)screenPoint.Y);
        }

        private enum ToolState
        {
            Iddle,
            FirstPointSelected
        }
    }
}
