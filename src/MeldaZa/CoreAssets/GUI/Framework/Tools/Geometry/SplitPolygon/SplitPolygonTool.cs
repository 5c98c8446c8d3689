/*
 * Splits polygon shapes along a line the user picks with two points, from the mouse or from
 * precise coordinate input. A two-value state field drives the flow: the first point becomes the
 * start point, a preview line follows the cursor, and the second point triggers a hit test against
 * every shape in the structural model. Each shape that is hit is cut inside one composite undo
 * action. The first piece keeps the original shape object, other pieces are added as new shapes,
 * and assignments are then re-dispatched. Whatever the outcome, the tool resets to waiting for a
 * start point.
 */
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.SplitPolygon
{
    public sealed class SplitPolygonTool : EditionToolBase, IDisposable, ICoordinateValidator, ISplitPolygonTool
    {
        #region Private fields

        /// <summary>
        /// Preview line from the start point to the current cursor or typed point; it is shown only
        /// while the end point is being chosen.
        /// </summary>
        private readonly IPolylineDrawingResult polylineDrawingResult;
        /// <summary>
        /// Cross marker shown at the point typed into precise input before it is committed.
        /// </summary>
        private readonly ICrossIndicatorDrawingResult crossIndicatorDrawingResult;
        /// <summary>
        /// Current step; it is reset to SelectStartPoint by Cancel, which also runs after every
        /// split attempt.
        /// </summary>
        private SplitToolEditionState splitToolEditionState;
        /// <summary>
        /// Null until a first point is taken; every method that needs a line returns early while it
        /// is null.
        /// </summary>
        private Point3D? startPoint;
        private readonly Cursor cursor;
        private readonly IAssignmentsFactory assignmentsFactory;
        /// <summary>
        /// Prompt for each state, passed to the precise-input dialog; it covers both enum values,
        /// so the lookup in MyPrepareParameters always finds a key.
        /// </summary>
        private readonly IDictionary<SplitToolEditionState, string> stateMessages;

        #endregion Private fields

        #region Constructors

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public SplitPolygonTool(IToolContext toolContext, IAssignmentsFactory assignmentsFactory)
            : base(toolContext)
        {
            this.assignmentsFactory = assignmentsFactory;

            Header = Strings.StringSplitShape;
            IconImage = ToolContext.ResourcesHelper.ImageFromResourceBitmap(ToolsIcons.SplitShape);

            polylineDrawingResult = ToolContext.DrawingResultsFactory.CreatePolylineDrawingResult();
            crossIndicatorDrawingResult = ToolContext.DrawingResultsFactory.CreateCrossIndicatorDrawingResult();

            IsPreciseInputEnabled = true;

            cursor = ToolContext.ResourcesHelper.CreateCursor(SharedResources.CustomCursors.Cursors.Cross);

            stateMessages = new Dictionary<SplitToolEditionState, string>
            {
                { SplitToolEditionState.SelectStartPoint, Strings.StringSelectStartPoint.Dot() },
                { SplitToolEditionState.SelectEndPoint, Strings.StringSelectEndPoint.Dot() }
            };

            HelpId = HelpIdentifiers.ToolSplitPolygon;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Cancel runs after events are unregistered, so the preview line is removed and the state
        /// reset without new mouse input arriving in between.
        /// </summary>
        public override void Deactivate()
        {
            UnregisterEvents(null);
            Cancel();

            ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);
            ModelEditorControl.SetCursor(Cursors.Arrow, false);

            base.Deactivate();

            return;
        }

        /// <summary>
        /// Preview line colours are read from settings on each activation, so changes made while
        /// the tool was inactive take effect.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            polylineDrawingResult.LineColor = SettingsProvider.VisualizationDrawingToolNewFigureEdgeColor;
            polylineDrawingResult.LineThickness = SettingsProvider.VisualizationDrawingToolNewFigureEdgeThickness;

            RegisterEvents(
                ModelEditorControlEventType.MouseLeftButtonDown,
                ModelEditorControlEventType.MouseLeftButtonUp,
                ModelEditorControlEventType.MouseMove);

            ToolsHelper.ConfigureSnapPointsMarker(SnapPointsMarker, SettingsProvider);

            SetCurrentScale(crossIndicatorDrawingResult);
            ModelEditorControl.SetCursor(cursor, false);

            return;
        }

        /// <summary>
        /// Clears the preview and start point and returns to the first step; it is also called in
        /// MyPerformSplit's finally block, ending every split attempt.
        /// </summary>
        public override void Cancel()
        {
            ModelEditorControl.RemoveFromView(polylineDrawingResult);

            startPoint = null;
            IsWorking = false;
            splitToolEditionState = SplitToolEditionState.SelectStartPoint;

            base.Cancel();

            return;
        }

        /// <summary>
        /// Only the end point is checked: a typed end point is rejected when the line from the
        /// start point would hit no shape. Otherwise the method returns null.
        /// </summary>
        public string ValidateCoordinate(CoordinatePart coordinatePart, Point point)
        {
            var point3D = PointsConverter.ToPoint3D(point);

            if (splitToolEditionState == SplitToolEditionState.SelectEndPoint && !MyCanSplit(MyGetProbablyMatchingShapes(point3D)))
            {
                return Strings.StringCouldNotPerformSplitOperation.Dot();
            }

            return null;
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Shared entry point for mouse and precise input. The first call stores the start point
        /// and switches state. A later call splits only if some shape is hit; if none is, the state
        /// stays at SelectEndPoint so another end point can be tried.
        /// </summary>
        public override void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
            base.HandleInputPoint(point3D, isPreciseInput);

            if (splitToolEditionState == SplitToolEditionState.SelectStartPoint)
            {
                // The start point's Z is replaced with 0.032, and the preview begins as a
                // zero-length line at the same point.
                startPoint = PointsConverter.SetZ(point3D, 0.032);
                MyUpdateLine(new Point3D(point3D.X, point3D.Y, 0.032));
                splitToolEditionState = SplitToolEditionState.SelectEndPoint;
            }
            else
            {
                var probablyMatchingShapes = MyGetProbablyMatchingShapes(point3D);
                if (MyCanSplit(probablyMatchingShapes))
                {
                    MyPerformSplit(point3D, probablyMatchingShapes);
                }
            }

            if (isPreciseInput)
            {
                // After precise input the dialog is refreshed without resetting its values, so it
                // shows the prompt for the state just entered.
                PreciseInputProvider.Update(MyPrepareParameters(false));
            }

            return;
        }

        /// <summary>
        /// A press is used only to take the start point; presses during end-point selection are
        /// ignored.
        /// </summary>
        protected override void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (splitToolEditionState != SplitToolEditionState.SelectStartPoint)
            {
                return;
            }

            var mousePosition = GetMousePosition(mouseButtonEventArgs);
            if (!mousePosition.HasValue)
            {
                return;
            }

            var snappingResult = SnappingProvider.PerformSnap(ProjectContext.SnappingModes, mousePosition.Value);
            var snappedPoint = SnapResultConverter.ToNullablePoint3D(snappingResult);
            if (snappedPoint == null)
            {
                return;
            }

            HandleInputPoint(snappedPoint.Value, false);

            // IsWorking is set only when a snapped start point was actually accepted.
            IsWorking = true;
        }

        /// <summary>
        /// The release completes the line, so press, drag and release splits in one gesture. A
        /// release with no drag gives a zero-length line, which usually hits nothing and leaves the
        /// tool waiting for another release.
        /// </summary>
        protected override void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (splitToolEditionState != SplitToolEditionState.SelectEndPoint)
            {
                return;
            }

            var mousePosition = GetMousePosition(mouseButtonEventArgs);
            if (!mousePosition.HasValue)
            {
                return;
            }

            var snappingResult = SnappingProvider.PerformSnap(ProjectContext.SnappingModes, mousePosition.Value);
            var snappedPoint = SnapResultConverter.ToNullablePoint3D(snappingResult);
            if (snappedPoint == null)
            {
                return;
            }

            HandleInputPoint(snappedPoint.Value, false);
        }

        protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            base.OnEditorMousePositionChanged(previousPosition, currentPosition);

            // Snap markers are updated in every state, but the preview line moves only after a
            // start point exists.
            var snappingResult = SnappingProvider.PerformSnap(ProjectContext.SnappingModes, currentPosition);
            SnapPointsMarker.Mark(snappingResult);

            if (splitToolEditionState != SplitToolEditionState.SelectEndPoint)
            {
                return;
            }

            MyUpdateLine(currentPosition);

            return;
        }

        /// <summary>
        /// Typed values are previewed live: the cross moves to the parsed point and, during
        /// end-point selection, the line follows it. Unparseable input changes nothing.
        /// </summary>
        protected override void OnPreciseInputChanged(PreciseInputChangedEventArgs preciseInputChangedEventArgs)
        {
            var point = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputChangedEventArgs);
            if (!point.HasValue)
            {
                return;
            }

            ModelEditorControl.AddToView(crossIndicatorDrawingResult);
            crossIndicatorDrawingResult.CenterPoint = point.Value;

            if (splitToolEditionState == SplitToolEditionState.SelectEndPoint)
            {
                MyUpdateLine(point.Value);
            }

            return;
        }

        protected override void OnPreciseInputClosed()
        {
            ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);
        }

        /// <summary>
        /// A confirmed typed point goes through the same path as a click, with isPreciseInput true
        /// so the dialog is refreshed afterwards.
        /// </summary>
        protected override void OnPreciseInputCompleted(PreciseInputCompletedEventArgs preciseInputCompletedEventArgs)
        {
            var point = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputCompletedEventArgs);
            if (!point.HasValue)
            {
                return;
            }

            HandleInputPoint(point.Value, true);
        }

        protected override void RequestPreciseInput()
        {
            PreciseInputProvider.Show(MyPrepareParameters(true));
        }

        /// <summary>
        /// Keeps the cross marker's size in step with camera zoom; a null event argument is
        /// ignored.
        /// </summary>
        protected override void OnCameraDistanceChanged(CameraDistanceChangedEventArgs cameraDistanceChangedEventArgs)
        {
            if (cameraDistanceChangedEventArgs == null)
            {
                return;
            }

            SetCurrentScale(crossIndicatorDrawingResult);

            return;
        }

        #endregion Protected methods

        #region Private methods

        /// <summary>
        /// Returns null when no main model is loaded; otherwise it builds dialog parameters whose
        /// prompt matches the current state and whose validator is this tool.
        /// </summary>
        private PreciseInputParameters MyPrepareParameters(bool resetCurrentValues)
        {
            var mainModel = ProjectContext.MainModel;
            if (mainModel == null)
            {
                return null;
            }

            var preciseInputData = new PrepareInitializeInputParametersData
            {
                WorkspaceSize = mainModel.WorkspaceBoundingBoxData,
                OwnerControl = ModelEditorViewModel.View.ParentControl,
                CoordinateValidator = this,
                VisualCoordinate = GetInitialCoordinatesForPreciseInput(),
                IsInitialCoordinate = true,
                RelativeCoordinate = GetInitialLogicalRelativeCoordinateForPreciseInput(),
                ResetCurrentValues = resetCurrentValues,
                Message = stateMessages[splitToolEditionState],
                ProjectContext = ProjectContext
            };

            return PreciseInputProviderParametersHelper.PrepareInitializeInputParameters(preciseInputData);
        }

        /// <summary>
        /// Replaces originalShape with the split results. The first result's geometry is copied
        /// into the original object, so it keeps its identity, and the remaining results are added
        /// as new shapes. New shapes are found by diffing the model's shape list before and after.
        /// For a split into three pieces, the original is reused and two shapes are added, and
        /// those two form the list passed to the assignments handler.
        /// </summary>
        private void MyDispatchShapeSplitResults(ShapeDataModel originalShape, IList<ShapeDataModel> resultShapes)
        {
            ModelEditorViewModel.RemoveFromView(originalShape);
            var oldShapes = StructuralModel.Shapes.ToList();

            foreach (var resultShape in resultShapes)
            {
                var currentShape = resultShape;
                // The first result is matched by reference against the first list element.
                if (currentShape == resultShapes.First())
                {
                    currentShape = originalShape;
                    ModelEditorViewModel.RemoveFromView(currentShape);
                    resultShape.CopyGeometryTo(currentShape);
                }
                else
                {
                    StructuralModel.AddShape(currentShape);
                }

                ToolOperationsHelper.HandleOperationFinished(currentShape);
            }

            var newShapes = StructuralModel.Shapes.Except(oldShapes).ToList();
            ToolContext.PostOperationsAssignmentsHandler.HandleAssignmentsAfterSplit(new GeometryOperationResult(originalShape, newShapes));

            // Snapping points are rebuilt because the model's edges changed.
            UpdateStructuralModelSnappingPoints();

            return;
        }

        /// <summary>
        /// Splits only the shape's first polygon, then subtracts every opening polygon from each
        /// piece. It returns false only when the splitter returns null. A non-null result with
        /// fewer than two pieces, or a piece whose opening subtraction fails, raises a warning and
        /// throws, and the caller's catch handles it.
        /// </summary>
        private bool MyPerformSplit(ShapeDataModel shapeDataModel, Point splitStartPoint, Point splitEndPoint)
        {
            var polygon = shapeDataModel.GetPolygon(0);
            var openings = shapeDataModel.Polygons.Where(item => item.IsOpening).ToList();
            var splitPolygons = Splitter.SplitPolygon(polygon, splitStartPoint, splitEndPoint);
            if (splitPolygons != null && splitPolygons.Count > 1)
            {
                var splitShapes = new List<ShapeDataModel>();
                foreach (var polygonData in splitPolygons)
                {
                    var shape = new ShapeDataModel(UndoManager, polygonData, assignmentsFactory);
                    if (BooleanOperationsHelper.Subtract(shape, openings))
                    {
                        splitShapes.Add(shape);
                    }
                }

                // Pieces whose subtraction failed were skipped above, so a count mismatch means at
                // least one piece is invalid.
                if (splitShapes.Count != splitPolygons.Count)
                {
                    NotificationService.PublishWarning(ToolInfo, Strings.StringTheResultingPolygonIsNotValid.Dot());
                    throw new InvalidGeometryOperationResultException("{9C916DBE-A313-4DFD-A415-8FD8922396C0}", Component.GUI);
                }

                MyDispatchShapeSplitResults(shapeDataModel, splitShapes);

                return true;
            }

            if (splitPolygons != null)
            {
                NotificationService.PublishWarning(ToolInfo, Strings.StringTheResultingPolygonIsNotValid.Dot());
                throw new InvalidGeometryOperationResultException("{582182A3-3D53-46D0-AFC9-DAFDD50ECAD1}", Component.GUI);
            }

            return false;
        }

        /// <summary>
        /// Finds the shapes the line would cut. It builds a thick-line polygon from the start point
        /// to endPoint, with all Z values set to 0, and keeps each model shape that the helper's
        /// hit test accepts. It returns an empty list while no start point is set.
        /// </summary>
        private IList<ShapeDataModel> MyGetProbablyMatchingShapes(Point3D endPoint)
        {
            if (startPoint == null)
            {
                return new List<ShapeDataModel>();
            }

            IList<Point3D> splittingRectanglePointList = PointsConverter.SetZ(GeometryHelper.ConstructThickLine(startPoint.Value, endPoint), 0d).ToList();
            var splittingRectangle = new PolygonData(splittingRectanglePointList, PolygonType.Undefined);

            var startPoint2D = PointsConverter.ToPoint2D(startPoint.Value);
            var endPoint2D = PointsConverter.ToPoint2D(endPoint);

            return StructuralModel.Shapes.Where(item =>
                                                    SplitPolygonToolHelper.HitTest(
                                                        splittingRectangle,
                                                        item, startPoint2D, endPoint2D))
                                                    .ToList();
        }

        /// <summary>
        /// Runs the split for every hit shape as one composite undo action, so a multi-shape split
        /// is undone in one step. If any shape returns false, everything done so far is undone and
        /// the loop stops. Unexpected exceptions are reported and undone; the two geometry and
        /// validation exceptions go to their base-class handlers. The finally block always closes
        /// the composite action and resets the tool, including on the early return.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catch unexpected errors.")]
        private void MyPerformSplit(Point3D endPoint, IEnumerable<ShapeDataModel> probablyMatchingShapes)
        {
            if (startPoint == null)
            {
                return;
            }

            var startPoint2D = PointsConverter.ToPoint2D(startPoint.Value);
            var endPoint2D = PointsConverter.ToPoint2D(endPoint);

            try
            {
                UndoManager.BeginCompositeMementoAction();

                foreach (var item in probablyMatchingShapes)
                {
                    if (!MyPerformSplit(item, startPoint2D, endPoint2D))
                    {
                        UndoManager.Undo(false);
                        return;
                    }
                }

                // Reached only when every hit shape was split.
                OnModelEditionCompleted();

                return;
            }
            catch (InvalidGeometryOperationResultException ex)
            {
                HandleInvalidGeometryResultException(ex);
            }
            catch (ModelValidationException ex)
            {
                HandleModelValidationException(ex);
            }
            catch (Exception ex)
            {
                ErrorsHandlingService.HandleUnexpectedException(ex, "{6A50405B-9BA4-4A83-9D8D-D0E81C5AEFBA}", ToolInfo);
                UndoManager.Undo(false);
            }
            finally
            {
                UndoManager.CompleteCompositeMementoAction();
                Cancel();
            }
        }

        /// <summary>
        /// Splitting is allowed as soon as at least one shape is hit; the geometric check happens
        /// in MyPerformSplit.
        /// </summary>
        private static bool MyCanSplit(IEnumerable<ShapeDataModel> probablyMatchingShapes)
        {
            return probablyMatchingShapes.Any();
        }

        /// <summary>
        /// The view's AddToView is called on every update, and the two line points are passed
        /// through OffsetZ with 0.064 before being shown.
        /// </summary>
        private void MyUpdateLine(Point3D endPoint)
        {
            if (startPoint == null)
            {
                return;
            }

            ModelEditorControl.AddToView(polylineDrawingResult);
            polylineDrawingResult.Positions = PointsConverter.OffsetZ(new[] { startPoint.Value, endPoint }, 0.064);
        }
        #endregion Private methods

        #region IDisposable

        /// <summary>
        /// Releases the custom cursor created in the constructor; the disposing flag is not
        /// checked.
        /// </summary>
        private void Dispose(bool disposing)
        {
            cursor.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region SplitToolEditionState

        /// <summary>
        /// The tool cycles through these two states: a start point moves it forward, and Cancel
        /// brings it back.
        /// </summary>
        private enum SplitToolEditionState
        {
            SelectStartPoint,
            SelectEndPoint
        }
        #endregion
    }
}
