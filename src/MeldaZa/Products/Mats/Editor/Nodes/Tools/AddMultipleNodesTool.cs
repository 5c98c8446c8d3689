/*
 * Places a row of nodes along a line picked with two points. The nodes are either a set number
 * spread evenly from end to end, or stepped at a fixed spacing from the start point. Count,
 * spacing and which of the two applies arrive through a message-bus event, and no start point is
 * accepted while the active value is not positive. Clicks, a press-drag-release, or coordinates
 * typed in dynamic input move the tool from start point to end point. One point generator feeds
 * both the overlay preview and the commit, so the preview shows the same point list, up to the
 * configured cap, that will be added.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using Point3D = devDept.Geometry.Point3D;
using Vector3D = devDept.Geometry.Vector3D;

namespace MeldaZa.Products.Mats.Editor.Nodes.Tools
{
    internal sealed class AddMultipleNodesTool : BaseAddTool, IMatsEditorTool, IAddMultipleNodesTool
    {
        /// <summary>
        /// Point typed through dynamic input; set to null on every mouse move so the overlay falls
        /// back to the cursor position.
        /// </summary>
        private Point3D insertionPoint;
        /// <summary>
        /// Start of the line, set when the first point is accepted and read when the end point
        /// arrives.
        /// </summary>
        private Point3D firstPoint;
        /// <summary>
        /// Count and spacing are replaced only by the message-bus handler; until it runs they are
        /// zero, which the mouse-down check rejects.
        /// </summary>
        private int nodesCount;
        private double nodesSpacing;
        private MultipleNodesType addType;
        private ToolState state;
        /// <summary>
        /// Records on Escape key down whether no line was in progress; read on key up.
        /// </summary>
        private bool canSwitchToSelect;

        /// <summary>
        /// Supplies the cap on how many points one line may generate.
        /// </summary>
        private readonly IMatsLimits matsLimits;
        /// <summary>
        /// Asked, with the number of generated points, whether the model may take that many nodes
        /// before anything is added.
        /// </summary>
        private readonly IMatsLimitsService matsLimitsService;

        public AddMultipleNodesTool(IToolServices services, IMatsLimits matsLimits, IMatsLimitsService matsLimitsService) : base(services)
        {
            this.matsLimits = matsLimits;
            this.matsLimitsService = matsLimitsService;
            services.MessageBus.MultipleNodesParametersChanged += MessageBus_MultipleNodesParametersChanged;
        }

        public override void OnActivated()
        {
            base.OnActivated();

            SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true);
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Returns to start-point selection so reactivating the tool never resumes a
            // half-picked line.
            state = ToolState.SelectStartPoint;
            firstPoint = null;
            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            DeactivateDynamicInput();
            Editor.Invalidate();
        }

        public override void Cancel()
        {
            base.Cancel();
            // Drops back to start-point selection but leaves firstPoint; the next accepted start
            // point overwrites it before it is read again.
            state = ToolState.SelectStartPoint;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            insertionPoint = null;
            SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true);
            Editor.Invalidate();
        }

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            if (!CanHandleUserInput())
            {
                return false;
            }

            if (state == ToolState.SelectStartPoint)
            {
                firstPoint = point;
                state = ToolState.SelectEndPoint;

                // The end prompt shows the active parameter, for example "(5)" for five nodes, or
                // the spacing followed by its unit symbol.
                SetupDynamicInputRegular(Strings.StringSpecifyEndPoint.Space() + "(" + GetPromptValue() + ")", true);

                Editor.DynamicInput.HandleEditorMousePositionChanged(point);
                base.HandleInputPoint(point, isPreciseInput);
                return true;
            }
            else
            {
                // The second point commits; the returned flag tells dynamic input whether the
                // coordinate was consumed.
                return HandleAddingNodesToTheModel(point);
            }
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);

            // Typed coordinates take the same path as clicks, flagged as precise input.
            args.Handled = HandleInputPoint(args.Point, true);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            // Following the typed point makes the preview end at insertionPoint instead of the
            // cursor, until the mouse next moves.
            Editor.DynamicInput.ShouldFollowInsertionPoint = true;
            base.HandleDynamicInputCoordinateChange(args);
            insertionPoint = args.Point;
            Editor.Invalidate();
            HandleInputPointChange();
        }

        public override void HandleMouseDown(MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (!TryCancel(args) && args.ChangedButton == MouseButton.Left)
            {
                // Check if the required parameters are specified
                if (addType == MultipleNodesType.NumberOfNodes && nodesCount <= 0 ||
                    addType == MultipleNodesType.NodesSpacing && nodesSpacing <= 0)
                {
                    // Nothing happens, so a line can't even be started, while the active count or
                    // spacing is zero or negative.
                    return;
                }

                planePosition = PerformSnap(SnapItemType.All, planePosition);

                // A second press within snapping distance of the start point is ignored, so a
                // zero-length line is not committed.
                if ((state == ToolState.SelectEndPoint && !HasUserMovedMouse(planePosition)))
                {
                    return;
                }

                // In start state this records the start point; in end state it commits and returns
                // to start state, so the following mouse-up finds nothing to commit.
                HandleInputPoint(planePosition);
            }
        }

        public override void HandleMouseUp(MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            if (CanHandleUserInput() && args.ChangedButton == MouseButton.Left)
            {
                planePosition = PerformSnap(SnapItemType.All, planePosition);

                // Releasing where the start was pressed keeps the tool waiting for an end point
                // (click, then click); releasing after a drag commits the line (press, drag,
                // release).
                if ((state == ToolState.SelectEndPoint && !HasUserMovedMouse(planePosition)))
                {
                    return;
                }

                HandleAddingNodesToTheModel(planePosition);
            }
        }

        public override void HandleMouseMove(System.Windows.Input.MouseEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            // Any mouse movement discards a typed insertion point and hands the preview back to
            // the cursor.
            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (!CanHandleUserInput(false))
            {
                return;
            }

            // The snapped point is not kept here; the overlay snaps again when it draws.
            PerformSnap(SnapItemType.All, planePosition);
            HandleInputPointChange();
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            args.SnappedPoint = PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (planePosition == null || !CanHandleUserInput(false) || Editor.IsCameraSetSideways())
            {
                return;
            }

            planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);

            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            // If the parameters turn non-positive while a line is in progress, the next redraw
            // abandons that line and drops any typed point.
            if (addType == MultipleNodesType.NumberOfNodes && nodesCount <= 0 ||
                    addType == MultipleNodesType.NodesSpacing && nodesSpacing <= 0)
            {
                state = ToolState.SelectStartPoint;
                Editor.DynamicInput.ShouldFollowInsertionPoint = false;
                insertionPoint = null;
            }

            if (state == ToolState.SelectEndPoint)
            {
                // The preview runs from the start to the typed point if one exists, otherwise to
                // the snapped cursor.
                DrawNodes(firstPoint, insertionPoint ?? planePosition);
            }

            if (insertionPoint != null && state == ToolState.SelectStartPoint)
            {
                DrawInsertionPoint(insertionPoint);
            }
        }

        public override void HandleKeyDown(KeyEventArgs args)
        {
            base.HandleKeyDown(args);
            // Decided from the state at key down, so anything that changes the state before the
            // key is released does not affect the key-up check.
            canSwitchToSelect = args.Key == Key.Escape && state == ToolState.SelectStartPoint;
        }

        public override void HandleKeyUp(KeyEventArgs args)
        {
            base.HandleKeyUp(args);

            if (args.Key == Key.Escape && canSwitchToSelect)
            {
                Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            // While a line is in progress the mouse event is marked handled before the base
            // cancellation check runs.
            args.Handled = state == ToolState.SelectEndPoint;
            return base.TryCancel(args);
        }

        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
            base.HandleDynamicInputCoordinateValidation(args);

            if (Editor.DynamicInput.Config.Mode == DynamicInputMode.RelativeRectangle)
            {
                if (args.CoordinateType == DynamicInputCoordinateType.CoordinateX)
                {
                    // In relative-rectangle mode a typed X or Y offset within 1e-7 of zero is
                    // rejected as a dimension that is too small.
                    if (-0.0000001 < args.CoordinateX && args.CoordinateX < 0.0000001)
                    {
                        args.ErrorMessage = Strings.StringDimensionIsTooSmall;
                    }
                }

                if (args.CoordinateType == DynamicInputCoordinateType.CoordinateY)
                {
                    if (-0.0000001 < args.CoordinateY && args.CoordinateY < 0.0000001)
                    {
                        args.ErrorMessage = Strings.StringDimensionIsTooSmall;
                    }
                }
            }
        }

        private void MessageBus_MultipleNodesParametersChanged(object sender, MultipleNodesParametersChangedEventArgs e)
        {
            addType = e.AddType;
            nodesCount = e.NodesCount;
            nodesSpacing = e.NodesSpacing;
            // The invalidation redraws the preview with the new parameters straight away.
            Viewports.ActiveEditor?.Renderer.Invalidate();

            // The prompt with the parameter is shown only while waiting for an end point, so it is
            // refreshed only then.
            if (state == ToolState.SelectEndPoint)
            {
                Editor.DynamicInput.SetPrompt(Strings.StringSpecifyEndPoint.Space() + "(" + GetPromptValue() + ")");
            }
        }

        private bool HandleAddingNodesToTheModel(Point3D point)
        {
            if (state != ToolState.SelectEndPoint)
            {
                return false;
            }

            // Uses the same generator as the preview, so the committed points match what was drawn
            // for this end point.
            var nodePoints = GetPointsOnLine(firstPoint, point);

            // If the model cannot take that many nodes, the whole line is dropped and the tool
            // returns to start-point selection; no partial row is added.
            if (!matsLimitsService.CanAddNodes(nodePoints.Count))
            {
                Cancel();
                return false;
            }

            UndoAction.Run(UndoManager, () =>
            {
                // Notifications are held for the batch and resumed in finally, so a failure
                // part-way still leaves the collection notifying.
                this.Project.Model.Nodes.SuspendNotifications();
                try
                {
                    foreach (var nodePoint in nodePoints)
                    {
                        // A point that already has a node is skipped, so overlapping lines or
                        // spacings landing on existing nodes do not create duplicates.
                        NodeModel node = this.Project.Model.FindNode(nodePoint);

                        if (node == null)
                        {
                            node = this.Project.Model.CreateNewNodeWithId();
                            node.Location = nodePoint.ConvertToIPoint();
                            this.Project.Model.Nodes.AddRange(node);
                        }
                    }
                }
                finally
                {
                    this.Project.Model.Nodes.ResumeNotifications();
                }
            });

            // Refreshes snapping so the new nodes are available as snap targets for the next pick.
            EditorContext.Snapping.Cache.UpdateSnappingCache(this.Project);
            Renderer.RedrawNodesAndAssignments();

            // The tool is ready for a new line immediately after a commit.
            state = ToolState.SelectStartPoint;
            SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true);

            this.Project.Model.PostModelChangeAction(Services.Renderer);

            return true;
        }

        private string GetPromptValue()
        {
            if (addType == MultipleNodesType.NumberOfNodes)
            {
                return nodesCount.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                return this.Project.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitValueFormatter
                           .CreateDisplayValue(nodesSpacing).Space()
                       + this.Project.Model.Units.StructureDimensionAttributeSet.SelectedUnit.UnitSymbol.Symbol;
            }
        }

        private void HandleInputPointChange()
        {
            // A redraw is requested here only when dynamic input is switched off.
            if (!EditorContext.Settings.DynamicInput.Enabled)
            {
                this.Viewports.InvalidateCurrent();
            }
        }

        private bool HasUserMovedMouse(Point3D point)
        {
            // The movement threshold is the current snapping distance, measured from the start
            // point.
            return HasUserMovedMouse(firstPoint, point, EditorContext.Snapping.GetDistance());
        }

        private void DrawNodes(Point3D from, Point3D to)
        {
            var start = Editor.WorldToScreen(from);
            var end = Editor.WorldToScreen(to);

            // Draws the direction indicator between the two screen points, then each node the
            // commit would place.
            DrawingHelper.DrawMoveIndicator(start, end, Settings.ToolHelperColor, Settings.MoveIndicatorSize, 2f, 1f);

            var points = GetPointsOnLine(from, to);
            points.ForEachItem(DrawSingleNode);
        }

        private List<Point3D> GetPointsOnLine(Point3D from, Point3D to)
        {
            var points = new List<Point3D>();

            // Count mode includes both ends. With 5 nodes t steps by 1/4, giving 0, 0.25, 0.5,
            // 0.75 and 1; with 1 node the only point is the start; a count of 0 gives no points.
            if (addType == MultipleNodesType.NumberOfNodes)
            {
                var generatedPoints = Enumerable.Range(0, nodesCount)
                    .Select(index => nodesCount > 1 ? index * (1.0 / (nodesCount - 1)) : 0.0)
                    .Select(t => InterpolateBetweenPoints(from, to, t))
                    .ToList();

                points.AddRange(generatedPoints);
            }
            else
            {
                var direction = new Vector3D(from, to);
                direction.Normalize();
                // The spacing is first rounded by the geometry unit formatter, so the step used
                // may differ slightly from the value entered.
                var distance = this.Project.Model.Units.GeometryDimension.UnitValueFormatter.Round(nodesSpacing);

                var totalLength = from.DistanceTo(to);
                // Example: a 10-unit line at spacing 3 gives floor(10/3) = 3, so points sit at 0,
                // 3, 6 and 9. The end point is included only when the length is a whole multiple
                // of the spacing.
                var iterationsCount = (int)Math.Floor(MatsGeometryHelper.RoundValue(totalLength / distance));

                for (int i = 0; i <= iterationsCount; i++)
                {
                    points.Add(from + direction * distance * i);
                }
            }

            // The cap applies in both modes and keeps the earliest points, those nearest the
            // start. The count later passed to CanAddNodes is the capped one.
            return points.Take(matsLimits.LinearGeneratedNodes).ToList();
        }

        private Point3D InterpolateBetweenPoints(Point3D from, Point3D to, double t)
        {
            // Linear interpolation: t = 0 gives from, t = 1 gives to, and t = 0.5 gives the
            // midpoint.
            return (1.0 - t) * from + t * to;
        }

        private enum ToolState
        {
            SelectStartPoint,
            SelectEndPoint
        }

    }
}
