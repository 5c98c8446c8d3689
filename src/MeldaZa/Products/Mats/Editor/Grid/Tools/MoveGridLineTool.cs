/*
 * Moves the selected grid lines by a two-point translation. The first accepted input point fixes
 * the base point and switches the state to SelectEndPoint; it can come from a click, a mouse
 * release or a committed dynamic-input coordinate. The next accepted point commits the move. In
 * SelectEndPoint, HandleDrawOverlay rebuilds the end point from a typed insertion point or the
 * snapped cursor. It then previews each line shifted by the end-minus-start difference along its
 * own axis. HandlePuttingGridAtFinalPosition refuses moves that land on another parallel line,
 * applies the rest through the undo manager, refreshes snapping, redraws and then calls Cancel to
 * reset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using GeometryUtilities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;

namespace MeldaZa.Products.Mats.Editor.Grid.Tools
{
    /// <summary>
    /// Provides logic for moving grid lines.
    /// </summary>
    internal sealed class MoveGridLineTool : MatsEditorTool, IMoveGridLineTool
    {
        #region Fields

        /// <summary>
        /// Base point of the move, set on the first accepted input point. Every line's offset is
        /// measured from it.
        /// </summary>
        private Point3D selectedStartPoint;
        /// <summary>
        /// Current target point. It is rewritten on every overlay pass from insertionPoint or the
        /// snapped cursor, and set to planePosition just before a move is applied.
        /// </summary>
        private Point3D selectedEndPoint;
        /// <summary>
        /// Point typed through dynamic input. While it is set, the overlay uses it instead of the
        /// cursor; the next mouse move clears it.
        /// </summary>
        private Point3D insertionPoint;
        private bool isEnabled;
        /// <summary>
        /// Starts at SelectStartPoint, the enum's first value, and returns there after a move or a
        /// cancel.
        /// </summary>
        private ToolState state;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="T:MeldaZa.Products.Mats.Editor.Grid.Tools.MoveGridLineTool"/> class.
        /// </summary>
        public MoveGridLineTool(IToolServices services)
            : base(services)
        { }

        #region Properties

        /// <inheritdoc />
        public bool IsEnabled
        {
            get => this.isEnabled;
            set
            {
                // Assigning the current value again does nothing, so the cancel or setup below
                // runs only on a real change.
                if (this.isEnabled != value)
                {
                    this.isEnabled = value;

                    if (this.isEnabled == false)
                    {
                        this.CancelEdit();
                        this.DeactivateDynamicInput();
                    }
                    else
                    {
                        this.Services.GuiController.UpdateStatusBarMessage(Strings.StringMoveToolSpecifyStartPoint);
                        this.SetupDynamicInputRegular(Strings.StringSpecifyBasePoint, value, false, true);
                        this.EnableDisableDynamicInputValues();
                    }
                }
            }
        }

        private GridSelectionManager GridSelection => this.EditorContext.Selection.Grid;

        #endregion

        #region Overrides

        /// <inheritdoc />
        public override void Cancel()
        {
            base.Cancel();

            this.CancelEdit();

            this.Services.MessageBus.RequestToggleTool(this);
        }

        /// <inheritdoc />
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            var selectedGridLines = this.EditorContext.Selection.Grid.SelectedObjects.ToList();

            // With nothing selected in the grid, input is ignored. The false result tells dynamic
            // input that the point was not consumed.
            if (this.CanHandleUserInput(true) && this.GridSelection.Any)
            {
                if (this.state == ToolState.SelectStartPoint)
                {
                    // End equals start here, so GetCoordinateRelativeToSelectedGridLine gives a
                    // zero offset until the next overlay pass moves selectedEndPoint.
                    this.selectedStartPoint = this.selectedEndPoint = point;
                    this.state = ToolState.SelectEndPoint;
                    this.Services.GuiController.UpdateStatusBarMessage(Strings.StringMoveToolSpecifyEndPoint);
                    base.HandleInputPoint(point, isPreciseInput);
                    // From now on, dynamic input asks for a translation relative to the base point
                    // instead of an absolute point.
                    this.SetupDynamicInputRelative(Strings.StringSpecifyTranslation, true, false, true);
                    this.Editor.DynamicInput.HandleEditorMousePositionChanged(point);
                    this.EnableDisableDynamicInputValues();
                    this.Editor.Invalidate();
                    return true;
                }

                // Already in SelectEndPoint, so this point is the target of the move.
                return this.HandlePuttingGridAtFinalPosition(selectedGridLines, point, isPreciseInput);
            }

            return false;
        }

        /// <inheritdoc />
        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            // Typed coordinates count as precise input, which gives the mixed-direction check in
            // CheckIfCanPutGridAtFinalPosition a zero tolerance.
            args.Handled = this.HandleInputPoint(args.Point, true);
        }

        /// <inheritdoc />
        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            // The typed point replaces the cursor: it is stored in insertionPoint, which
            // HandleDrawOverlay prefers over the mouse position, and dynamic input follows it.
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = true;
            base.HandleDynamicInputCoordinateChange(args);
            this.insertionPoint = args.Point;
            this.Editor.Invalidate();
            this.HandleInputPointChange(args.Point);
        }

        /// <inheritdoc />
        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            base.HandleDynamicInputCoordinateSnapRequested(args);
            // Snaps to all item types, the same as mouse input.
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
        }

        /// <inheritdoc />
        public override void HandleMouseDown(
            MouseButtonEventArgs args,
            Point       screenPosition,
            Point3D     planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            // TryCancel marks the event handled either way. When it reports a cancel, no point is
            // taken.
            if (this.TryCancel(args))
            {
                return;
            }

            // snap point
            planePosition = this.PerformSnap(SnapItemType.All, planePosition);

            this.HandleInputPoint(planePosition);
        }

        /// <inheritdoc />
        public override void HandleMouseMove(
            MouseEventArgs args,
            Point          screenPosition,
            Point3D        planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            // A mouse move ends any typed-coordinate preview, so the overlay goes back to the
            // snapped cursor.
            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (this.CanHandleUserInput() == false)
            {
                return;
            }

            // This applies only after the base point is set. If the cursor is still within the
            // snapping distance of that point along the axis the selection moves on, dynamic input
            // stays pinned to the base point.
            if (this.state == ToolState.SelectEndPoint && this.EditorContext.Selection.Grid.SelectedObjects.Any())
            {
                bool userMoved   = false;
                double mouseDistance = this.EditorContext.Snapping.GetDistance();

                // Horizontal lines move in Y and vertical lines in X, so only that coordinate is
                // compared. A mixed selection compares the full points.
                if (this.GridSelection.IsHorizontal)
                {
                    userMoved = this.HasUserMovedMouse(this.selectedStartPoint.Y, planePosition.Y, mouseDistance);
                }
                else if (this.GridSelection.IsVertical)
                {
                    userMoved = this.HasUserMovedMouse(this.selectedStartPoint.X, planePosition.X, mouseDistance);
                }
                else
                {
                    userMoved = this.HasUserMovedMouse(this.selectedStartPoint, planePosition, mouseDistance);
                }

                if (!userMoved)
                {
                    this.Editor.DynamicInput.HandleEditorMousePositionChanged(this.selectedStartPoint);
                }
            }

            this.HandleInputPointChange(planePosition);
        }

        /// <inheritdoc />
        public override void HandleDrawOverlay(
            devDept.Eyeshot.Environment.DrawSceneParams data,
            Point                       screenPosition,
            Point3D                     planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            IReadOnlyOrderedSet<GridLineModel> selectedGridLines = this.EditorContext.Selection.Grid.SelectedObjects;

            // The end point is rebuilt on every overlay pass, so both the preview and a committed
            // move follow the latest typed or snapped position.
            this.selectedEndPoint = this.insertionPoint ?? this.PerformSnapOverlay(SnapItemType.All, planePosition);
            this.Services.GuiController.StatusBar.UpdateCurrentCoordinates(this.selectedEndPoint);

            if (this.state == ToolState.SelectEndPoint && selectedGridLines.Count > 0)
            {
                double moveDistance = 0;
                double diffX = this.selectedEndPoint.X - this.selectedStartPoint.X;
                double diffY = this.selectedEndPoint.Y - this.selectedStartPoint.Y;
                double mouseDistance = this.EditorContext.Snapping.GetDistance();

                // For a mixed selection, a cursor offset beyond the snapping distance in either
                // axis forces every line to be previewed, even a line whose own axis has barely
                // moved.
                bool outsideCheck = !this.GridSelection.IsInOneDirection
                                    && (Math.Abs(diffX) > mouseDistance || Math.Abs(diffY) > mouseDistance);

                foreach (var gridLine in selectedGridLines)
                {
                    // Example: a horizontal line at Location 10, with start Y 3 and end Y 5.5,
                    // gives 12.5.
                    double? gridCoordinate = this.GetCoordinateRelativeToSelectedGridLine(gridLine);
                    if (gridCoordinate == null)
                    {
                        continue;
                    }

                    // Lines still within the snapping distance of their current location are not
                    // previewed unless outsideCheck is set.
                    if (this.HasUserMovedMouse(gridLine.Location, gridCoordinate.Value, mouseDistance) || outsideCheck)
                    {
                        // Only the last previewed line's offset survives the loop and is passed to
                        // the move indicator.
                        moveDistance = gridCoordinate.Value - gridLine.Location;
                        // The preview is drawn from a copy, so the model line keeps its location
                        // until the move is committed.
                        var movingGridLine = (GridLineModel)gridLine.ModelCopy();
                        movingGridLine.Location = gridCoordinate.Value;
                        CoreAssets.Geometry.Data.SegmentData gridSegment = this.Renderer.Grid.GetGridSegment(movingGridLine);

                        // In a mixed selection, each segment also slides along its own length by
                        // the other axis's offset. A horizontal line shifts by diffX and a
                        // vertical one by diffY, which keeps the preview under the cursor.
                        if (!this.GridSelection.IsInOneDirection)
                        {
                            gridSegment = gridLine.IsHorizontal
                                ? gridSegment.Translate(diffX, 0, 0)
                                : gridSegment.Translate(0, diffY, 0);
                        }

                        if (gridSegment != null)
                        {
                            Tuple<Point3D, Point3D> visualEnds = this.Editor.GetVisualLineEnds(gridSegment);
                            if (visualEnds != null)
                            {
                                this.RenderContext.SetColorWireframe(CoreGridRenderer.SelectionColor, false);
                                this.RenderContext.SetLineSizeExt(2);
                                this.RenderContext.DrawLine(visualEnds.Item1, visualEnds.Item2);
                            }
                        }
                    }
                }

                this.DrawGridMoveIndicator(this.selectedStartPoint, this.selectedEndPoint, moveDistance);
            }

            // Before a base point is chosen, a typed coordinate is shown as an insertion point
            // marker.
            if (this.insertionPoint != null && this.state == ToolState.SelectStartPoint)
            {
                this.DrawInsertionPoint(this.insertionPoint);
            }
        }

        /// <inheritdoc />
        public override void HandleMouseUp(
            MouseButtonEventArgs args,
            Point          screenPosition,
            Point3D        planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            List<GridLineModel> gridLines = this.EditorContext.Selection.Grid.SelectedObjects.ToList();
            // A button release completes a drag only when all selected lines share one
            // orientation. A release at the point just clicked fails the coarse-equality test in
            // CheckIfCanPutGridAtFinalPosition, so a plain click leaves the tool waiting for the
            // end point.
            if (this.CanHandleUserInput(true) && gridLines.Count >= 1
                && (gridLines.All(item => item.IsHorizontal) || gridLines.All(item => !item.IsHorizontal)))
            {
                // snap point
                planePosition = this.PerformSnap(SnapItemType.All, planePosition);

                this.HandlePuttingGridAtFinalPosition(gridLines, planePosition);
            }
        }

        /// <inheritdoc />
        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
            base.HandleDynamicInputCoordinateValidation(args);
            if (this.state == ToolState.SelectEndPoint && args.FinalPoint != null)
            {
                this.CheckIfCanPutGridAtFinalPosition(this.EditorContext.Selection.Grid.SelectedObjects, args.FinalPoint, true);
            }
        }

        /// <inheritdoc />
        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            bool result = base.TryCancel(args);

            // The mouse event is marked handled whether or not base.TryCancel reported a cancel.
            args.Handled = true;

            return result;
        }

        #endregion

        #region Private Methods

        private void CancelEdit()
        {
            // Back to waiting for a base point. Dynamic input again asks for an absolute point and
            // stops following the typed point.
            this.state = ToolState.SelectStartPoint;
            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            this.SetupDynamicInputRegular(Strings.StringSpecifyBasePoint, true, false, true);
        }

        private void HandleInputPointChange(Point3D planePosition)
        {
            if (this.state == ToolState.SelectEndPoint)
            {
                // A pointer change needs the preview redrawn only while a target is being chosen.
                this.Renderer.InvalidateLight();
            }
        }

        private void EnableDisableDynamicInputValues()
        {
            if (this.GridSelection.Any)
            {
                // Vertical lines move in X and horizontal lines in Y, so only the matching field
                // is enabled. A mixed selection enables both fields.
                this.Editor.DynamicInput.Config.XValue.Enabled = this.GridSelection.IsVertical || !this.GridSelection.IsInOneDirection;
                this.Editor.DynamicInput.Config.YValue.Enabled = this.GridSelection.IsHorizontal || !this.GridSelection.IsInOneDirection;
            }
        }

        private void PutGridLineAtFinalPosition(GridLineModel gridLine, double coordinate)
        {
            // A target within the snapping distance of the current location leaves the line
            // untouched and only redraws, which drops the preview.
            if (this.HasUserMovedMouse(coordinate, gridLine.Location, this.EditorContext.Snapping.GetDistance()))
            {
                gridLine.Location = coordinate;
                // After the location changes, the line is repositioned in the model and spacing is
                // reapplied for its orientation.
                MatsModelHelper.PutAtRightPosition(this.EditorContext.ProjectContext.Model, gridLine, true);
                MatsGridHelper.ReApplySpacing(this.EditorContext.ProjectContext.Model, gridLine.IsHorizontal);
            }
            else
            {
                this.Renderer.Invalidate();
            }
        }

        private double? GetCoordinateRelativeToSelectedGridLine(GridLineModel gridLine)
        {
            if (gridLine == null)
            {
                return null;
            }

            double diff = 0;

            // If either point is unset, the offset is zero and the line's current location is
            // returned.
            if (this.selectedEndPoint != null && this.selectedStartPoint != null)
            {
                // Non-horizontal lines take the X offset and horizontal lines the Y offset.
                diff = !gridLine.IsHorizontal
                    ? this.selectedEndPoint.X - this.selectedStartPoint.X
                    : this.selectedEndPoint.Y - this.selectedStartPoint.Y;
            }

            return gridLine.Location + diff;
        }

        private bool HandlePuttingGridAtFinalPosition(
            IReadOnlyCollection<GridLineModel> gridLines,
            Point3D                            planePosition,
            bool                               isPreciseInput = false)
        {
            if (this.CheckIfCanPutGridAtFinalPosition(gridLines, planePosition, isPreciseInput))
            {
                // Working set of all unselected grid lines. It is used to refuse collisions and,
                // further down, to keep selected lines from landing on each other.
                OrderedSet<GridLineModel> otherLines = this.Project.Model.GridLines.ToOrderedSet();
                otherLines.ExceptWith(gridLines);
                // The whole move is refused if any selected line's target lies within 0.01 of an
                // unselected line of the same orientation. Example: moving a vertical line to
                // 7.005 beside an unselected vertical line at 7 returns false, and the tool stays
                // in SelectEndPoint.
                if (otherLines.Any(other =>
                     gridLines.Any(selected =>
                     {
                         double? gridCoordinate = this.GetCoordinateRelativeToSelectedGridLine(selected);
                         if (gridCoordinate == null)
                         {
                             return false;
                         }

                         return other.IsHorizontal == selected.IsHorizontal && Math.Abs(other.Location - gridCoordinate.Value) <= 0.01;
                     })))
                {
                    return false;
                }

                // The accepted position becomes the stored end point, and the targets below are
                // computed from it.
                this.selectedEndPoint = planePosition;

                // All placements run inside one UndoAction.Run call on the tool's UndoManager.
                UndoAction.Run(this.UndoManager, () =>
                {
                    foreach (var gridLine in gridLines)
                    {
                        double? coordinate = this.GetCoordinateRelativeToSelectedGridLine(gridLine);
                        if (coordinate != null
                            && !otherLines.Any(item => item.IsHorizontal == gridLine.IsHorizontal && Math.Abs(item.Location - coordinate.Value) <= 0.01))
                        {
                            // Each placed line joins otherLines, so a later selected line aiming
                            // within 0.01 of it on the same orientation is skipped.
                            otherLines.Add(gridLine);
                            this.PutGridLineAtFinalPosition(gridLine, coordinate.Value);
                        }
                    }
                });

                // Once the model has changed, the snapping data is refreshed, the state reset and
                // the status bar cleared. The grid is then redrawn and Cancel runs, which also
                // asks the message bus to toggle this tool.
                this.EditorContext.SnappingCache.UpdateSnappingCache(this.Project);

                this.state = ToolState.SelectStartPoint;
                this.Services.GuiController.UpdateStatusBarMessage(string.Empty);
                this.Renderer.RedrawGridAndDependencies();
                this.Cancel();
                return true;
            }

            return false;
        }

        private bool CheckIfCanPutGridAtFinalPosition(
            IEnumerable<GridLineModel> gridLines,
            Point3D                    planePosition,
            bool                       isPreciseInput = false)
        {
            // For a single-orientation selection, a move counts only in SelectEndPoint. It also
            // needs the coordinate along the moving axis to differ from the base point by more
            // than the coarse tolerance.
            if (this.Selection.Grid.IsInOneDirection)
            {
                if (this.state == ToolState.SelectEndPoint)
                {
                    return gridLines.FirstOrDefault().IsHorizontal
                        ? !Tolerance.AreEqualCoarse(this.selectedStartPoint.Y, planePosition.Y)
                        : !Tolerance.AreEqualCoarse(this.selectedStartPoint.X, planePosition.X);
                }

                return false;
            }

            // For a mixed selection, typed input counts with any offset, while mouse input counts
            // only beyond the snapping distance.
            double mouseDistance = isPreciseInput ? 0 : this.EditorContext.Snapping.GetDistance();
            return this.HasUserMovedMouse(this.selectedStartPoint, planePosition, mouseDistance);
        }

        #endregion

        #region Nested Enums

        private enum ToolState
        {
            SelectStartPoint,
            SelectEndPoint,
        }

        #endregion
    }
}
