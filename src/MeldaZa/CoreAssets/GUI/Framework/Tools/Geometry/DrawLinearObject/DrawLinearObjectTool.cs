/*
 * Implements an interactive tool that adds a straight linear object to the main structural model
 * from two points. Points come from mouse presses and releases, after workspace narrowing and
 * snapping, or from the precise-input dialog, and every one passes through HandleInputPoint, which
 * drives a two-state machine. The first point is stored in startPoint and starts a preview line
 * that follows the cursor. The second point is checked for zero length, duplicates and overlap
 * with existing lines and, if accepted, committed inside one composite undo action. Activate must
 * run before input so the events are registered, and Deactivate or Cancel clears the preview and
 * returns to start-point selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using GeometryUtilities;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using Component = MeldaZa.CoreAssets.Infrastructure.Exceptions.Component;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawLinearObject
{
    public sealed class DrawLinearObjectTool
        : EditionToolBase, IDisposable, ICoordinateValidator, IDrawLinearObjectTool
    {
        /// <summary>
        /// Preview line from startPoint to the current end candidate; it is created once in the
        /// constructor, reused across activations, and taken off the view by Cancel.
        /// </summary>
        private readonly IPolylineDrawingResult polylineDrawingResult;

        /// <summary>
        /// Start point with its Z replaced; it is null until a start point is picked, which
        /// MyUpdateLine and ValidateCoordinate use to tell the two phases apart.
        /// </summary>
        private Point3D? startPoint;
        private DrawLinearObjectToolState drawLinearObjectToolState;
        /// <summary>
        /// Prompt for the precise-input dialog in each state; MyPrepareParameters indexes it by the
        /// current state, so every state needs an entry here.
        /// </summary>
        private readonly Dictionary<DrawLinearObjectToolState, string> stateMessages;
        /// <summary>
        /// Cross marker for the point currently typed in the precise-input dialog; it is added on
        /// each change and removed when the dialog closes.
        /// </summary>
        private readonly ICrossIndicatorDrawingResult crossIndicatorDrawingResult;
        /// <summary>
        /// Custom cross cursor owned by this tool and released in Dispose.
        /// </summary>
        private readonly Cursor cursor;
        private readonly IAssignmentsFactory assignmentsFactory;

        public DrawLinearObjectTool(IToolContext toolContext, IAssignmentsFactory assignmentsFactory)
            : base(toolContext)
        {
            // Validates toolContext, which is used below for the header icon, the drawing results
            // and the cursor.
            ValidationHelper.IsNotNull(
                toolContext,
                nameof(toolContext),
                Component.GUIFramework,
                "{60C58725-F8B2-4451-B741-0BE197AA281D}");

            this.assignmentsFactory = assignmentsFactory;

            this.Header = Strings.StringInsertLine;
            this.IconImage = toolContext.ResourcesHelper.ImageFromResourceBitmap(CoreAssets.GUI.SharedResources.Icons.Tools.ToolsIcons.InsertLine);

            // Both drawing results are created once per tool instance, so Activate only has to
            // restyle them.
            this.polylineDrawingResult = this.ToolContext.DrawingResultsFactory.CreatePolylineDrawingResult();
            this.crossIndicatorDrawingResult = this.ToolContext.DrawingResultsFactory.CreateCrossIndicatorDrawingResult();
            this.cursor = this.ToolContext.ResourcesHelper.CreateCursor(SharedResources.CustomCursors.Cursors.Cross);

            this.stateMessages = new Dictionary<DrawLinearObjectToolState, string>();
            this.stateMessages[DrawLinearObjectToolState.SelectStartPoint] = Strings.StringSelectStartPoint.Dot();
            this.stateMessages[DrawLinearObjectToolState.SelectEndPoint] = Strings.StringSelectEndPoint.Dot();

            this.IsPreciseInputEnabled = true;
            this.HelpId = HelpIdentifiers.ToolDrawLinearObject;
        }

        public override void Activate()
        {
            base.Activate();

            // Line style is re-read from the settings on every activation, so a settings change
            // takes effect the next time the tool is activated.
            this.polylineDrawingResult.LineColor = this.SettingsProvider.VisualizationDrawingToolNewFigureEdgeColor;
            this.polylineDrawingResult.LineThickness = this.SettingsProvider.VisualizationDrawingToolNewFigureEdgeThickness;

            ToolsHelper.ConfigureSnapPointsMarker(this.SnapPointsMarker, this.SettingsProvider);
            this.ModelEditorControl.SetCursor(this.cursor, false);
            // Subscribes to the three editor events this tool reacts to; Deactivate passes null to
            // clear them.
            this.RegisterEvents(
                ModelEditorControlEventType.MouseLeftButtonDown,
                ModelEditorControlEventType.MouseLeftButtonUp,
                ModelEditorControlEventType.MouseMove);
        }

        public override void Deactivate()
        {
            // Event delivery is stopped and the arrow cursor restored before Cancel drops any
            // half-drawn line.
            this.RegisterEvents(null);
            this.ModelEditorControl.SetCursor(Cursors.Arrow, false);
            this.Cancel();

            base.Deactivate();
        }

        public override void Cancel()
        {
            // Returns the tool to waiting for a start point; this also runs at the end of every
            // commit attempt that reaches the try block in MyHandleEditingAction.
            this.ModelEditorControl.RemoveFromView(this.polylineDrawingResult);
            this.drawLinearObjectToolState = DrawLinearObjectToolState.SelectStartPoint;
            this.startPoint = null;
            this.IsWorking = false;

            base.Cancel();
        }

        /// <summary>
        /// Single entry point for points from the mouse and from precise input, and points outside
        /// the constrained workspace are ignored. In SelectStartPoint the point becomes the start
        /// and the state advances. In SelectEndPoint the pair goes to MyHandleEditingAction, which
        /// either resets the state through Cancel or, when validation rejects the pair, leaves it
        /// in SelectEndPoint.
        /// </summary>
        public override void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
            var narrowedPoint = this.ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(point3D);
            if (!narrowedPoint.HasValue)
            {
                return;
            }

            point3D = narrowedPoint.Value;

            // The base handling receives the narrowed point before the state machine below uses
            // it.
            base.HandleInputPoint(point3D, isPreciseInput);

            if (this.drawLinearObjectToolState == DrawLinearObjectToolState.SelectStartPoint)
            {
                // The visual figure is created on the logical XOY plane.
                this.startPoint = PointsConverter.SetZ(point3D, 0.032);

                // Initialize the line to be drawn as a degenerated one in the bottom.
                var p1 = new Point3D(point3D.X, point3D.Y, 0.032);
                this.MyUpdateLine(p1);

                this.drawLinearObjectToolState = DrawLinearObjectToolState.SelectEndPoint;
            }
            else if (this.startPoint.HasValue)
            {
                this.MyHandleEditingAction(this.startPoint.Value, point3D);
            }

            // After a typed point, the open dialog is refreshed without resetting its values, so
            // its prompt switches to the message for the new state.
            if (isPreciseInput)
            {
                this.PreciseInputProvider.Update(this.MyPrepareParameters(false));
            }
        }

        /// <summary>
        /// A press only counts while waiting for the start point. Each step (mouse position,
        /// workspace narrowing, snapping) can yield null, and any null discards the press silently.
        /// </summary>
        protected override void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (this.drawLinearObjectToolState != DrawLinearObjectToolState.SelectStartPoint)
            {
                return;
            }

            var mousePosition = this.GetMousePosition(mouseButtonEventArgs);
            if (!mousePosition.HasValue)
            {
                return;
            }

            mousePosition = this.ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(mousePosition.Value);
            if (!mousePosition.HasValue)
            {
                return;
            }

            var snapPoint = SnapResultConverter.ToNullablePoint3D(this.SnappingProvider.PerformSnap(this.ProjectContext.SnappingModes, mousePosition.Value));
            if (!snapPoint.HasValue)
            {
                return;
            }

            this.HandleInputPoint(snapPoint.Value, false);

            // Marks the tool as busy once a press has been handled; Cancel clears the flag.
            this.IsWorking = true;
        }

        /// <summary>
        /// The release supplies the end point. If it lands on the start point, as with a click
        /// without dragging, MyCanAddLinearObject rejects the zero-length pair and the state stays
        /// SelectEndPoint, so a later release sets the end instead.
        /// </summary>
        protected override void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (this.drawLinearObjectToolState != DrawLinearObjectToolState.SelectEndPoint)
            {
                return;
            }

            var mousePosition = this.GetMousePosition(mouseButtonEventArgs);
            if (!mousePosition.HasValue)
            {
                return;
            }

            mousePosition = this.ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(mousePosition.Value);
            if (!mousePosition.HasValue)
            {
                return;
            }

            var snapPoint = SnapResultConverter.ToNullablePoint3D(this.SnappingProvider.PerformSnap(this.ProjectContext.SnappingModes, mousePosition.Value));
            if (!snapPoint.HasValue)
            {
                return;
            }

            this.HandleInputPoint(snapPoint.Value, false);
        }

        /// <summary>
        /// Snap markers are updated in both states, but the preview line is only redrawn while an
        /// end point is awaited. The preview follows the raw currentPosition, not the snapped point
        /// that is used on release.
        /// </summary>
        protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            base.OnEditorMousePositionChanged(previousPosition, currentPosition);

            var narrowedPoint = this.ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(currentPosition);
            if (!narrowedPoint.HasValue)
            {
                return;
            }

            var snapResult = this.SnappingProvider.PerformSnap(this.ProjectContext.SnappingModes, narrowedPoint.Value);
            this.SnapPointsMarker.Mark(snapResult);

            if (this.drawLinearObjectToolState != DrawLinearObjectToolState.SelectEndPoint)
            {
                return;
            }

            this.MyUpdateLine(currentPosition);
        }

        /// <summary>
        /// Removes the cross that OnPreciseInputChanged added.
        /// </summary>
        protected override void OnPreciseInputClosed()
        {
            this.ModelEditorControl.RemoveFromView(this.crossIndicatorDrawingResult);
        }

        /// <summary>
        /// Unparsable input is ignored. A parsed point is handled like a clicked one but flagged as
        /// precise, so the dialog is refreshed afterwards.
        /// </summary>
        protected override void OnPreciseInputCompleted(PreciseInputCompletedEventArgs preciseInputCompletedEventArgs)
        {
            var point3D = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputCompletedEventArgs);
            if (!point3D.HasValue)
            {
                return;
            }

            this.HandleInputPoint(point3D.Value, true);
        }

        /// <summary>
        /// Live preview while typing: it moves the cross to the typed point and stretches the
        /// preview line to it, without committing anything.
        /// </summary>
        protected override void OnPreciseInputChanged(PreciseInputChangedEventArgs preciseInputChangedEventArgs)
        {
            var point3D = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputChangedEventArgs);
            if (!point3D.HasValue)
            {
                return;
            }

            this.ModelEditorControl.AddToView(this.crossIndicatorDrawingResult);
            this.crossIndicatorDrawingResult.CenterPoint = point3D.Value;

            this.MyUpdateLine(point3D.Value);
            this.SetCurrentScale(this.crossIndicatorDrawingResult);

            base.OnPreciseInputChanged(preciseInputChangedEventArgs);
        }

        /// <summary>
        /// Opens the dialog with freshly reset values, unlike the refresh in HandleInputPoint,
        /// which keeps them.
        /// </summary>
        protected override void RequestPreciseInput()
        {
            this.SetCurrentScale(this.crossIndicatorDrawingResult);
            this.PreciseInputProvider.Show(this.MyPrepareParameters(true));
        }

        /// <summary>
        /// Called back by the precise-input dialog through ICoordinateValidator with a candidate
        /// end point. It returns null when it has no objection and a message otherwise, and before
        /// a start point exists any coordinate passes.
        /// </summary>
        public string ValidateCoordinate(CoordinatePart coordinatePart, Point point)
        {
            if (this.startPoint != null)
            {
                var logicalStartPoint = PointsConverter.ToPoint2D(this.startPoint.Value);

                if (!MyCanAddLinearObject(logicalStartPoint, point))
                {
                    return Strings.StringCouldNotCreateLinearObjectFromTheGivenParameters.Dot();
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the dialog parameters from the workspace bounds, the initial coordinates and the
        /// prompt for the current state; it returns null when there is no main model.
        /// </summary>
        private PreciseInputParameters MyPrepareParameters(bool resetCurrentValues)
        {
            var structuralModel = this.ProjectContext.MainModel;
            if (structuralModel == null)
            {
                return null;
            }

            return PreciseInputProviderParametersHelper.PrepareInitializeInputParameters(new PrepareInitializeInputParametersData
            {
                WorkspaceSize = structuralModel.WorkspaceBoundingBoxData,
                OwnerControl = this.ModelEditorViewModel.View.ParentControl,
                CoordinateValidator = this,
                VisualCoordinate = this.GetInitialCoordinatesForPreciseInput(),
                IsInitialCoordinate = true,
                ResetCurrentValues = resetCurrentValues,
                RelativeCoordinate = this.GetInitialLogicalRelativeCoordinateForPreciseInput(),
                Message = this.stateMessages[this.drawLinearObjectToolState],
                ProjectContext = this.ProjectContext
            });
        }

        /// <summary>
        /// Decides whether the entered segment would overlap the existing one rather than merely
        /// touch it at an endpoint. Only pairs where at least one entered endpoint lies on the
        /// existing segment are examined further.
        /// </summary>
        private static bool MyIsCollinearWithExistingLine(
            Point logicalStartPoint,
            Point logicalEndPoint,
            LinearObject linearObject)
        {
            var isStartPointInEnteredLine = SegmentGeometry.DoesLieOnSegment(linearObject.Segment, logicalStartPoint);
            var isEndPointInEnteredLine = SegmentGeometry.DoesLieOnSegment(linearObject.Segment, logicalEndPoint);
            if (!isStartPointInEnteredLine && !isEndPointInEnteredLine)
            {
                return false;
            }

            var isExistingLineStartPointInEnteredLine = SegmentGeometry.DoesLieOnSegment(logicalStartPoint, logicalEndPoint, linearObject.StartPoint);
            var isExistingLineEndPointInEnteredLine = SegmentGeometry.DoesLieOnSegment(logicalStartPoint, logicalEndPoint, linearObject.EndPoint);
            // These flags mark an entered endpoint that coincides with an existing endpoint, which
            // counts as joining the line rather than overlapping it.
            var hasEnteredLineExtendingExistingStartPoint = PointsConverter.AreEqual(logicalStartPoint, linearObject.StartPoint) || PointsConverter.AreEqual(logicalStartPoint, linearObject.EndPoint);
            var hasEnteredLineExtendingExistingEndPoint = PointsConverter.AreEqual(logicalEndPoint, linearObject.StartPoint) || PointsConverter.AreEqual(logicalEndPoint, linearObject.EndPoint);
            // Overlap is rejected when an entered endpoint lies strictly inside the existing
            // segment and either the other entered endpoint lies on the existing segment or an
            // existing endpoint lies inside the entered line, e.g. existing 0..10, entered 5..15,
            // 5..-5 or 2..8 is rejected while 10..15 is allowed.
            var isExistingLinePointInEnteredLine = isExistingLineStartPointInEnteredLine || isExistingLineEndPointInEnteredLine;
            if (!((isStartPointInEnteredLine && !hasEnteredLineExtendingExistingStartPoint) && (isEndPointInEnteredLine || isExistingLinePointInEnteredLine))
                && !((isEndPointInEnteredLine && !hasEnteredLineExtendingExistingEndPoint) && (isStartPointInEnteredLine || isExistingLinePointInEnteredLine)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects a zero-length line, a line the model already contains, and a line overlapping
        /// any existing one. With no linear objects, only the first two checks can fail.
        /// </summary>
        private bool MyCanAddLinearObject(Point logicalStartPoint, Point logicalEndPoint)
        {
            if (PointsConverter.AreEqual(logicalStartPoint, logicalEndPoint))
            {
                return false;
            }

            if (this.StructuralModel.ContainsLinearObject(logicalStartPoint, logicalEndPoint))
            {
                return false;
            }

            foreach (var linearObject in this.StructuralModel.LinearObjects)
            {
                if (MyIsCollinearWithExistingLine(logicalStartPoint, logicalEndPoint, linearObject))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Commits the line as one composite undo action so it can be undone in one step.
        /// Validation failures go to HandleModelValidationException, and any other exception first
        /// undoes the recorded work and is then reported. In every case the finally block closes
        /// the composite action and calls Cancel. When MyCanAddLinearObject refuses the pair,
        /// nothing changes and the state stays SelectEndPoint.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Unexpected exceptions catch.")]
        private void MyHandleEditingAction(Point3D visualStartPoint, Point3D visualEndPoint)
        {
            var logicalStartPoint = PointsConverter.ToPoint2D(visualStartPoint);
            var logicalEndPoint = PointsConverter.ToPoint2D(visualEndPoint);

            if (!this.MyCanAddLinearObject(logicalStartPoint, logicalEndPoint))
            {
                return;
            }

            try
            {
                this.UndoManager.BeginCompositeMementoAction();

                // The object is built after the composite action is opened and receives the undo
                // manager, so it is created while that action is open.
                var linearObject = new LinearObject(this.UndoManager, this.assignmentsFactory);

                linearObject.StartPoint = logicalStartPoint;
                linearObject.EndPoint = logicalEndPoint;

                this.ProjectContext.MainModel.AddLinearObject(linearObject);

                // Redraws every linear object of the model and refreshes the snapping points
                // before completion is signalled.
                this.ModelEditorViewModel.DrawLinearObjects(this.ProjectContext.MainModel.LinearObjects);

                this.UpdateStructuralModelSnappingPoints();

                this.OnModelEditionCompleted();
            }
            catch (ModelValidationException exception)
            {
                this.HandleModelValidationException(exception);
            }
            catch (Exception exception)
            {
                // Rolls back what the composite action recorded before the failure, then reports
                // the exception.
                this.UndoManager.Undo(true);
                this.ErrorsHandlingService.HandleUnexpectedException(exception, "{3E0B9EC7-270D-4E27-9F46-F05D64435E43}", this.ToolInfo);
            }
            finally
            {
                // Runs after success and failure alike, so an opened composite action is always
                // completed and the tool is reset to start-point selection.
                this.UndoManager.CompleteCompositeMementoAction();
                this.Cancel();
            }
        }

        /// <summary>
        /// Drawing phases: waiting for the first point, then waiting for the second.
        /// </summary>
        private enum DrawLinearObjectToolState
        {
            SelectStartPoint,
            SelectEndPoint,
        }

        /// <summary>
        /// Shows the preview from startPoint to endPoint, forcing both to the same Z; without a
        /// start point the preview is removed.
        /// </summary>
        private void MyUpdateLine(Point3D endPoint)
        {
            if (this.startPoint != null)
            {
                this.polylineDrawingResult.Positions = PointsConverter.SetZ(
                    new List<Point3D>
                    {
                        this.startPoint.Value,
                        endPoint,
                    },
                    0.032);

                this.ModelEditorControl.AddToView(this.polylineDrawingResult);
            }
            else
            {
                this.ModelEditorControl.RemoveFromView(this.polylineDrawingResult);
            }
        }

        /// <summary>
        /// Releases the cursor created in the constructor.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            this.cursor.Dispose();
        }

        /// <summary>
        /// Disposes the owned cursor. The tool should not be activated afterwards, since Activate
        /// sets that cursor.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
