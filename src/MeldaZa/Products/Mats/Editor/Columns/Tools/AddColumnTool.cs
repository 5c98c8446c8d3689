/*
 * Places columns on nodes in the editor, either one at a click or dynamic-input point, or in bulk
 * by dragging a box over structural grid points. A mouse press while idle records the first point.
 * If the structural grid is visible and the mouse then moves, the tool switches to box mode, and
 * the overlay draws and stores the selection box. On release, a plain click goes through
 * HandleInputPoint; a box release assigns the current column to every grid point inside the box in
 * one undo step, creating nodes where none exist. The column to place arrives through the message
 * bus, and new nodes are allowed only while the limits service agrees. After each placement the
 * tool refreshes the snapping cache, redraws the nodes and returns to idle.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Rendering;
using devDept.Eyeshot;
using devDept.Geometry;
using Point = System.Drawing.Point;
using Point2D = devDept.Geometry.Point2D;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Columns.Tools
{
    /// <summary>
    /// Tool for adding columns in editor.
    /// </summary>
    internal sealed class AddColumnTool : BaseAddTool, IMatsEditorTool, IAddColumnTool
    {
        /// <summary>
        /// States of the tool.
        /// </summary>
        private enum ToolState
        {
            /// <summary>
            /// No actively used by user, nothing is drawn.
            /// </summary>
            Iddle,

            /// <summary>
            /// User has specified the first point.
            /// </summary>
            FirstPointSelected
        }

        /// <summary>
        /// Currently selected column definition.
        /// </summary>
        private ColumnDefinitionModel currentColumn;

        /// <summary>
        /// User selected 1st point in world coordinates.
        /// </summary>
        private devDept.Geometry.Point3D firstPoint;

        /// <summary>
        /// User selected 1st point in screen coordinates.
        /// </summary>
        private System.Drawing.Point firstScreenPoint;

        /// <summary>
        /// Inserting point when using dynamic input.
        /// </summary>
        private Point3D insertionPoint;

        /// <summary>
        /// Selection Box - 2nd point indicator when user is about to insert a column.
        /// </summary>
        private RectangleF selectionBox;

        /// <summary>
        /// Current tool state.
        /// </summary>
        private ToolState state = ToolState.Iddle;

        /// <summary>
        /// Checked before any node is created, for single clicks and box releases alike.
        /// </summary>
        private readonly IMatsLimitsService matsLimitsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddColumnTool"/> class.
        /// </summary>
        public AddColumnTool(IToolServices services, IMatsLimitsService matsLimits)
            : base(services)
        {
            // Until the first ColumnSelectionChanged event arrives, currentColumn stays null, and
            // a click placement is then cancelled.
            matsLimitsService = matsLimits;
            this.Services.MessageBus.ColumnSelectionChanged += this.MessageBus_ColumnSelectionChanged;
        }

        /// <summary>
        /// Handles mouse move action for the editor.
        /// </summary>
        public override void HandleMouseMove(System.Windows.Input.MouseEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            // The dynamic-input preview point is dropped on every mouse move, so it is shown only
            // until the cursor moves again.
            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            if (!this.CanHandleUserInput(false))
            {
                return;
            }

            if (this.state == ToolState.FirstPointSelected)
            {
                // During a box drag, dynamic input is switched off so that typed coordinates do
                // not compete with the box.
                this.DeactivateDynamicInput();
            }

            // The insertion-point prompt is set up only when idle, enabled in both settings and
            // config, and not already active.
            if (this.EditorContext.Settings.DynamicInput.Enabled
                && this.Editor.DynamicInput.Config.Enabled
                && !this.Editor.DynamicInput.Config.Active
                && this.state == ToolState.Iddle)
            {
                this.SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint);
            }

            // Box mode starts only after a press has recorded firstPoint and the cursor has moved
            // away from it. Without the structural grid, a press-and-drag stays a single click.
            if (this.IsStructuralGridVisible &&
                this.state == ToolState.Iddle &&
                this.firstPoint != null &&
                this.HasUserMovedMouse(this.firstPoint, planePosition))
            {
                this.state = ToolState.FirstPointSelected;
            }

            this.Viewports.InvalidateCurrent();
        }

        /// <inheritdoc/>
        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (planePosition == null || !this.CanHandleUserInput(false))
            {
                return;
            }

            // The snapped position feeds both the status bar coordinates and the column preview.
            planePosition = this.PerformSnapOverlay(SnapItemType.All, planePosition);
            this.Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);
            if (this.state == ToolState.Iddle)
            {
                if (this.currentColumn != null)
                {
                    // A typed dynamic-input point takes priority over the cursor position for the
                    // preview.
                    MatsColumnsHelper.DrawColumn(this.insertionPoint ?? planePosition, this.currentColumn, this.EditorContext, this.Editor, this.RenderContext, ObjectDrawContext.Adding);
                }
            }
            else if (this.state == ToolState.FirstPointSelected)
            {
                // The box is stored here and read by HandleMouseUp, which is why the overlay must
                // have drawn at least once in box mode before release.
                this.selectionBox = ToolsHelper.DrawSelectionBox(this.firstScreenPoint, screenPosition, this.Editor, this.Editor.renderContext, this.Renderer);
            }

            if (this.insertionPoint != null && this.state == ToolState.Iddle)
            {
                this.DrawInsertionPoint(this.insertionPoint);
            }
        }

        /// <summary>
        /// Handles mouse down action for the editor.
        /// </summary>
        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);
            if (!this.CanHandleUserInput() || this.TryCancel(args) || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // The old box is cleared on each press so that a stale box is not used at the next
            // release.
            this.selectionBox = default;
            if (this.state == ToolState.Iddle)
            {
                // The first point is recorded only when idle, so a press during a drag does not
                // move the box anchor.
                this.firstPoint = planePosition;
                this.firstScreenPoint = screenPosition;
            }
        }

        /// <summary>
        /// Hanldes mouse up action for the editor.
        /// </summary>
        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);
            if (!this.CanHandleUserInput() || this.TryCancel(args) || args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // A release without dragging places one column at the snapped cursor; HandleInputPoint
            // then clears firstPoint and the state.
            if (this.state == ToolState.Iddle)
            {
                planePosition = this.PerformSnap(SnapItemType.All, planePosition);
                this.HandleInputPoint(planePosition);
            }
            else if (this.state == ToolState.FirstPointSelected && this.HasUserMovedMouse(this.firstPoint, planePosition))
            {
                // Only structural grid points inside the box count. For example, 6 grid points
                // with 2 already holding nodes give nodesToAdd = 4, and that number is checked
                // against the limits.
                var nodes = this.EditorContext.Snapping.GetPointsInBox(SnapItemType.StructuralGrid, this.selectionBox);
                var nodesToAdd = nodes.Count(node => this.EditorContext.Snapping.GetExistingNode(node) == null);
                // When the box holds no grid points or the limit is reached, the model is left
                // unchanged, but the cache refresh, cancel and redraw below still run.
                if (nodes.Any() && this.matsLimitsService.CanAddNodes(nodesToAdd))
                {
                    // All changes from one box release form a single undo step, and the lambda
                    // returns whether a rebuild is needed.
                    UndoManager.Run(() =>
                    {
                        var isRebuildNeeded = false;
                        // Node notifications are held back during the bulk edit. The finally block
                        // resumes them even if an exception is thrown.
                        this.Project.Model.Nodes.SuspendNotifications();
                        try
                        {
                            // The ids are read once and then incremented locally; three new nodes
                            // starting at id 10 get ids 10, 11 and 12.
                            var nodeId = this.Project.Model.GetNewNodeId();
                            var columnId = this.Project.Model.GetNewColumnId();
                            foreach (var gridPoint in nodes)
                            {
                                var existingNode = this.EditorContext.Snapping.GetExistingNode(gridPoint);
                                if (existingNode == null)
                                {
                                    var nodeLocation = new CoreAssets.Infrastructure.Data.Point(gridPoint.X, gridPoint.Y);
                                    existingNode = this.Project.Model.CreateNewNode();
                                    existingNode.Id = nodeId++;
                                    existingNode.Location = nodeLocation;
                                    existingNode.UndoEnabled = true;
                                    // The explicit columnId stops AddNewColumnToEditor from asking
                                    // the model for its own id.
                                    MatsColumnsHelper.AddNewColumnToEditor(this.EditorContext.ProjectContext.Model, this.currentColumn, existingNode, columnId);
                                    columnId++;
                                    isRebuildNeeded = true;
                                }
                                else
                                {
                                    // An existing node may take a definition that the model does
                                    // not list yet, so it is added first, matched by label.
                                    if (this.Project.Model.ColumnDefinitions.Any(item =>
                                            string.Equals(item.Label, this.currentColumn.Label)) == false)
                                    {
                                        this.Project.Model.ColumnDefinitions.Add(this.currentColumn);
                                    }

                                    // Once any node needs a rebuild, the flag stays true for the
                                    // rest of the loop.
                                    isRebuildNeeded = isRebuildNeeded || existingNode.Assignments.ColumnLabel != this.currentColumn.Label;
                                    // This is read before the new definition is assigned. A node
                                    // that already had a column label keeps its ColumnId; only a
                                    // node without one takes the next id.
                                    var hasColumnAssignmentLabel = !string.IsNullOrWhiteSpace(existingNode.Assignments.ColumnLabel);
                                    existingNode.Assignments.ColumnDefinition = this.currentColumn;
                                    if (!hasColumnAssignmentLabel)
                                    {
                                        existingNode.Assignments.ColumnId = columnId++;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            this.Project.Model.Nodes.ResumeNotifications();
                        }

                        return isRebuildNeeded;
                    });
                }

                // This runs whether or not anything was added, so the tool always leaves box mode
                // after a drag release.
                this.EditorContext.SnappingCache.UpdateSnappingCache(this.Project);
                this.Cancel();
                this.RenderNodes();
            }
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            // The snapped point is filled in before the base handler runs, so the base sees the
            // snapped value.
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            // Handled is false when no column is selected or the node limit is reached.
            args.Handled = this.HandleInputPoint(args.Point, true);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            // The dynamic-input box is told to follow the insertion point, and the point is kept
            // for the overlay preview until the next mouse move clears it.
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = true;
            base.HandleDynamicInputCoordinateChange(args);
            this.insertionPoint = args.Point;
            this.Editor.Invalidate();
        }

        /// <summary>
        /// Handles adding points from other sources (input, dyn).
        /// </summary>
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            // Without a selected column, the state is reset and the input is reported as not
            // handled.
            if (this.currentColumn == null)
            {
                this.DoCancel();
                return false;
            }

            // The point is snapped to an existing node if one is near; FindNode returns null when
            // there is none, and that leads to a new node being created.
            var snappedNode = this.EditorContext.Snapping.SnapToNode(point);
            var node = this.Project.Model.FindNode(snappedNode);
            if (node == null)
            {
                // A single new node must fit within the limits; otherwise the state is reset and
                // false is returned without any change.
                if (!this.matsLimitsService.CanAddNodes(1))
                {
                    this.DoCancel();
                    return false;
                }

                // The new node is placed at the input point itself, not at a snapped node
                // position.
                var nodeLocation = new CoreAssets.Infrastructure.Data.Point(point.X, point.Y);
                node = this.Project.Model.CreateNewNodeWithId();
                node.Location = nodeLocation;
                node.UndoEnabled = true;
                // AddNewColumnToEditor gives the node a fresh column id and adds the node to the
                // model inside the undo step.
                UndoManager.Run(() =>
                    {
                        MatsColumnsHelper.AddNewColumnToEditor(this.EditorContext.ProjectContext.Model, this.currentColumn, node);
                    });
            }
            else
            {
                UndoManager.Run(
                    () =>
                    {
                        if (this.Project.Model.ColumnDefinitions.Any(item =>
                                item.Label.Equals(this.currentColumn.Label)) == false)
                        {
                            this.Project.Model.ColumnDefinitions.Add(this.currentColumn);
                        }

                        // As in the box path, a rebuild is flagged only when the label changes,
                        // and a node that already had a column label keeps its ColumnId.
                        var isRebuildNeeded = node.Assignments.ColumnLabel != this.currentColumn.Label;
                        var hasColumnAssignmentLabel = !string.IsNullOrWhiteSpace(node.Assignments.ColumnLabel);
                        node.Assignments.ColumnDefinition = this.currentColumn;
                        if (!hasColumnAssignmentLabel)
                        {
                            node.Assignments.ColumnId = this.Project.Model.GetNewColumnId();
                        }

                        return isRebuildNeeded;
                    });
            }

            // The state is reset and the snapping cache refreshed so that the new node can be
            // snapped to, then the nodes are redrawn and the model change action runs.
            this.DoCancel();
            this.EditorContext.Snapping.Cache.UpdateSnappingCache(this.Project);
            this.RenderNodes();
            this.Project.Model.PostModelChangeAction(this.Services.Renderer);
            return true;
        }

        /// <summary>
        /// Handles key up action.
        /// </summary>
        public override void HandleKeyUp(KeyEventArgs args)
        {
            base.HandleKeyUp(args);
            if (args.Key == Key.Escape)
            {
                // Escape asks the message bus to switch back to selection mode after the base
                // handler has run.
                this.Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        /// <summary>
        /// Updates the state after this tool is activated.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            if (this.EditorContext.Settings.DynamicInput.Enabled)
            {
                // The insertion-point prompt is shown at once on activation when dynamic input is
                // enabled in the settings.
                this.SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint);
            }
        }

        /// <summary>
        /// Updates the state after this tool is deactivated.
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // The preview point and dynamic-input following are cleared before the input is
            // cancelled, so no preview carries over to the next tool.
            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            this.DeactivateDynamicInput();
            this.Cancel();
        }

        /// <summary>
        /// Cancels user input.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            this.DoCancel();
            // The base cancel runs first, then the tool's own state goes back to idle with
            // firstPoint and the insertion point cleared.
            this.insertionPoint = null;
        }

        /// <summary>
        /// Updates handled value when needed and tries to cancel selection.
        /// </summary>
        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            // The event is marked handled only during a box drag, before the base decides whether
            // to cancel.
            args.Handled = this.state == ToolState.FirstPointSelected;
            return base.TryCancel(args);
        }

        /// <summary>
        /// Redraws nodes and their assignments.
        /// </summary>
        private void RenderNodes()
        {
            this.Renderer.RedrawNodesAndAssignments();
            this.Renderer.Invalidate();
        }

        private void MessageBus_ColumnSelectionChanged(object sender, ColumnSelectionChangedEventArgs e)
        {
            // A null column from the event clears the selection, and clicks are then cancelled.
            this.currentColumn = e.Column;
        }

        private void DoCancel()
        {
            // Clearing firstPoint stops a later mouse move from switching to box mode without a
            // new press.
            this.firstPoint = null;
            this.state = ToolState.Iddle;
        }
    }
}
