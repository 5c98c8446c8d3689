/*
 * Lets the user draw a polygon outline point by point, checks each new edge against the edges
 * already drawn, and applies the closed outline to the model as a union or a cut. Points come from
 * left clicks, snapped to existing geometry or constrained to orthogonal directions, or from typed
 * coordinates in precise input. Both sources meet in HandleInputPoint, and ValidateCoordinate lets
 * precise input reject the same points that a click would reject. The vertex list points3D, the
 * state ToolState and the anchor currentLineStartPoint are shared by all handlers. Cancel resets
 * all three and runs after every commit attempt, so each polygon starts from an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using CustomCursors = MeldaZa.CoreAssets.GUI.SharedResources.CustomCursors;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Geometry.Data;
using GeometryUtilities;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawPolygon
{
    /// <summary>
    /// Implements ICoordinateValidator so that precise input can ask ValidateCoordinate about a
    /// typed point before it is entered; MyPrepareParameters passes this instance as the validator.
    /// </summary>
    public sealed class DrawPolygonTool : EditionToolBase, IDisposable, ICoordinateValidator, IDrawPolygonTool
    {
        /// <summary>
        /// SelectStartPoint lasts until the first vertex is placed, and SelectEndPoint covers every
        /// later vertex; only Cancel switches back.
        /// </summary>
        protected enum EditorStateType
        {
            SelectStartPoint,
            SelectEndPoint
        }

        /// <summary>
        /// Rubber-band segment from currentLineStartPoint to the cursor; it is only updated while
        /// DrawPreview is true.
        /// </summary>
        private readonly IPolylineDrawingResult currentLineDrawingResult;
        /// <summary>
        /// Cross marker shown at a typed precise-input point; it is added in OnPreciseInputChanged
        /// and removed when precise input closes or the tool is deactivated.
        /// </summary>
        private readonly ICrossIndicatorDrawingResult crossIndicatorDrawingResult;
        /// <summary>
        /// Fixed edges between the vertices placed so far, rebuilt by MyUpdatePolyline after each
        /// accepted point.
        /// </summary>
        private readonly IPolylineDrawingResult polylineDrawingResult;
        /// <summary>
        /// Last accepted vertex; it anchors the preview segment, orthogonal snapping and the
        /// orthogonal fences.
        /// </summary>
        private Point3D currentLineStartPoint;
        private ToolDrawingMode toolDrawingMode;
        private readonly IDictionary<EditorStateType, string> stateMessages;
        private readonly Cursor cursor;
        /// <summary>
        /// Vertices in click order; once the outline closes, the first vertex is appended again, so
        /// a committed triangle holds four entries.
        /// </summary>
        private readonly List<Point3D> points3D = new List<Point3D>();

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public DrawPolygonTool(IToolContext toolContext) : base(toolContext)
        {
            Header = Strings.StringDrawPolygon;
            IconImage = ToolContext.ResourcesHelper.ImageFromResourceBitmap(ToolsIcons.DrawPolygon);
            // Starting in SelectStartPoint means the first input point is taken without any
            // validation.
            ToolState = EditorStateType.SelectStartPoint;
            polylineDrawingResult = ToolContext.DrawingResultsFactory.CreatePolylineDrawingResult();
            currentLineDrawingResult = ToolContext.DrawingResultsFactory.CreatePolylineDrawingResult();
            ToolDrawingMode = ToolDrawingMode.Union;
            IsPreciseInputEnabled = true;
            crossIndicatorDrawingResult = ToolContext.DrawingResultsFactory.CreateCrossIndicatorDrawingResult();
            cursor = ToolContext.ResourcesHelper.CreateCursor(CustomCursors.Cursors.Cross);
            // MyPrepareParameters reads stateMessages[ToolState], so every state needs an entry
            // here or that lookup throws.
            stateMessages = new Dictionary<EditorStateType, string>();
            stateMessages[EditorStateType.SelectStartPoint] = Strings.StringSelectStartPoint.Dot();
            stateMessages[EditorStateType.SelectEndPoint] = Strings.StringSelectNextPoint.Dot();
            HelpId = HelpIdentifiers.ToolDrawPolygon;
            DrawPreview = true;
            DrawOnlyInWorkspace = true;
            IsOrthogonalModeSupported = true;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ToolDrawingMode ToolDrawingMode
        {
            get { return toolDrawingMode; }
            set
            {
                // Change notifications are raised only when the mode actually changes.
                if (toolDrawingMode != value)
                {
                    RaisePropertyChanging(nameof(ToolDrawingMode));
                    toolDrawingMode = value;
                    RaisePropertyChanged(nameof(ToolDrawingMode));
                }
            }
        }

        protected bool DrawPreview { get; set; }

        /// <summary>
        /// Returns the live vertex list, so callers see every later Add and Clear.
        /// </summary>
        protected IList<Point3D> SelectedPoints { get { return points3D; } }

        protected EditorStateType ToolState { get; private set; }

        protected Point3D LastSnappedPosition { get; private set; }

        protected bool DrawOnlyInWorkspace { get; set; }

        public override void Activate()
        {
            base.Activate();

            RegisterEvents(
                ModelEditorControlEventType.MouseMove,
                ModelEditorControlEventType.MouseLeftButtonDown,
                ModelEditorControlEventType.MouseRightButtonDown,
                ModelEditorControlEventType.MouseRightButtonUp);

            // Colours, thickness and the snap marker are read from settings again on each
            // activation.
            polylineDrawingResult.LineColor = SettingsProvider.VisualizationDrawingToolNewFigureEdgeColor;
            polylineDrawingResult.LineThickness = SettingsProvider.VisualizationDrawingToolNewFigureEdgeThickness;
            currentLineDrawingResult.LineColor = SettingsProvider.VisualizationDrawingToolNewFigureEdgeColor;
            currentLineDrawingResult.LineThickness = SettingsProvider.VisualizationDrawingToolNewFigureEdgeThickness;
            ToolsHelper.ConfigureSnapPointsMarker(SnapPointsMarker, SettingsProvider);
            SetCurrentScale(crossIndicatorDrawingResult);
            ModelEditorControl.SetCursor(cursor, false);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            UnregisterEvents(null);
            // Cancel drops any half-drawn outline and its previews, so nothing unfinished remains
            // after the tool is left.
            Cancel();
            ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);
            ModelEditorControl.SetCursor(Cursors.Arrow, false);
        }

        /// <summary>
        /// Removes both previews, empties the vertex list, resets the state and clears the snap
        /// marker and fences before the base cancel. HandleEditingAction also calls it from its
        /// finally block.
        /// </summary>
        public override void Cancel()
        {
            ToolContext.ModelEditorControl.RemoveFromView(polylineDrawingResult);
            ToolContext.ModelEditorControl.RemoveFromView(currentLineDrawingResult);
            ToolState = EditorStateType.SelectStartPoint;
            points3D.Clear();
            IsWorking = false;
            SnapPointsMarker.Mark(null);
            ModelEditorViewModel.RemoveOrthogonalFences();
            base.Cancel();
        }

        /// <summary>
        /// Returns null when the point is acceptable and a localized message otherwise, using the
        /// same rules as HandleNextPoint. In SelectStartPoint every point is accepted, and
        /// coordinatePart is not consulted. Once three or more vertices exist, a point that matches
        /// the first vertex in X and Y is checked as the closing edge with no new point. For
        /// vertices (0,0),(4,0),(4,3), typing (0,0) tests the edge (4,3)-(0,0) and skips the
        /// duplicate check, which would otherwise reject it because (0,0) is already in the list.
        /// </summary>
        public string ValidateCoordinate(CoordinatePart coordinatePart, Point point)
        {
            Point3D p = PointsConverter.ToPoint3D(point);
            if (ToolState == EditorStateType.SelectEndPoint)
            {
                if (points3D.Count >= 3 && points3D[0].X == p.X && points3D[0].Y == p.Y)
                {
                    if (WillNewShapeBeValid(points3D.Last(), points3D[0], null) == false)
                    {
                        return Strings.StringCouldNotCreatePolygonFromGivenPoint.Dot();
                    }
                    return null;
                }

                if (WillNewShapeBeValid(points3D.Last(), p, p) == false)
                {
                    return Strings.StringCouldNotCreatePolygonFromGivenPoint.Dot();
                }
            }
            return null;
        }

        /// <summary>
        /// Records the first vertex, starts the preview from it and moves to SelectEndPoint;
        /// IsWorking marks that a drawing is in progress.
        /// </summary>
        protected void HandleStartPoint(Point3D point3D)
        {
            points3D.Add(point3D);

            MyStartNewLine(point3D);

            currentLineStartPoint = point3D;
            ToolState = EditorStateType.SelectEndPoint;
            IsWorking = true;

            // With orthogonal mode on, fences are drawn from the new anchor at once, before the
            // mouse moves.
            if (IsOrthogonalModeEnabled)
            {
                ModelEditorViewModel.DrawOrthogonalFences(currentLineStartPoint, StructuralModel.WorkspaceBoundingBoxData);
            }
        }

        /// <summary>
        /// Returns false and leaves all state unchanged when the point is rejected. A point that
        /// matches the first vertex in X and Y after at least three vertices closes the outline.
        /// That point is appended as given and committed through HandleEditingAction, which ends
        /// with Cancel. Any other point is validated as a new vertex and then becomes the anchor
        /// for the next edge.
        /// </summary>
        protected bool HandleNextPoint(Point3D point3D)
        {
            if (points3D.Count >= 3 && points3D[0].X == point3D.X && points3D[0].Y == point3D.Y)
            {
                if (!WillNewShapeBeValid(points3D.Last(), points3D[0], null))
                {
                    return false;
                }
                points3D.Add(point3D);
                MyUpdatePolyline();
                HandleEditingAction(false);
            }
            else
            {
                // Passing the point as newPoint also rejects duplicate vertices and points that
                // lie on or overlap an existing edge.
                if (!WillNewShapeBeValid(points3D.Last(), point3D, point3D))
                {
                    return false;
                }
                points3D.Add(point3D);
                MyUpdatePolyline();
                currentLineStartPoint = point3D;
                MyStartNewLine(point3D);
                if (IsOrthogonalModeEnabled)
                {
                    ModelEditorViewModel.DrawOrthogonalFences(currentLineStartPoint, StructuralModel.WorkspaceBoundingBoxData);
                }
            }
            return true;
        }

        /// <summary>
        /// Right-click finishing: with more than two vertices (a triangle or larger), it closes the
        /// outline by appending a copy of the first vertex and commits it. It returns false when
        /// the closing edge would be invalid or there are too few vertices, leaving the drawing as
        /// it was.
        /// </summary>
        protected bool HandleFinishAction()
        {
            if (ToolState == EditorStateType.SelectEndPoint && points3D.Count > 2)
            {
                Point3D finalPoint = points3D[0];
                if (!WillNewShapeBeValid(points3D.Last(), finalPoint, null))
                {
                    return false;
                }
                if (DrawPreview)
                {
                    // Moves the preview onto the closing edge before the commit runs.
                    currentLineDrawingResult.Positions = PointsConverter.OffsetZ(new[] { currentLineStartPoint, finalPoint }, 0.032);
                }
                points3D.Add(finalPoint);
                HandleEditingAction(false);
                IsWorking = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether the segment startPoint-endPoint can join the polyline. newPoint is null
        /// when the segment closes the outline, and then the duplicate and overlap checks are
        /// skipped. A segment that meets the polyline nowhere is accepted. Otherwise it fails on an
        /// overlap, on more than two intersection points, or on an intersection away from its own
        /// endpoints. With exactly two intersection points, one of them must be the first vertex,
        /// which only the closing edge can satisfy. For example, an edge that crosses an earlier
        /// edge at its midpoint fails the All test below.
        /// </summary>
        protected bool WillNewShapeBeValid(Point3D startPoint, Point3D endPoint, Point3D? newPoint)
        {
            // The duplicate test uses exact Point3D equality, including Z.
            if (newPoint != null && points3D.Contains(newPoint.Value))
            {
                return false;
            }
            IList<Point> points2D = PointsConverter.ToPoints2D(points3D);
            Point p1 = PointsConverter.ToPoint2D(startPoint);
            Point p2 = PointsConverter.ToPoint2D(endPoint);
            IList<Point> resultPoints = SegmentGeometry.IntersectWithPolyline(points2D, p1, p2);
            if (resultPoints != null && resultPoints.Any())
            {
                if (MyCheckIfNewPointIsCollinearWithExistingSegments(newPoint, points2D) == false)
                {
                    return false;
                }
                if (resultPoints.Count > 2)
                {
                    return false;
                }
                // When closing a three-vertex outline, the DoesLieOnSegment test on those three
                // vertices rejects a degenerate, collinear triangle.
                if (newPoint == null && points2D.Count == 3 && SegmentGeometry.DoesLieOnSegment(points2D[0], points2D[1], points2D[2]))
                {
                    return false;
                }
                bool res = resultPoints.All(point => PointsConverter.AreEqual(point, startPoint) || PointsConverter.AreEqual(point, endPoint));
                if (res && resultPoints.Count == 2)
                {
                    res = resultPoints.Any(point => PointsConverter.AreEqual(point, points3D[0]));
                }
                return res;
            }
            return true;
        }

        /// <summary>
        /// Applies the outline inside one composite undo action. A failed union or cut is turned
        /// into an InvalidGeometryOperationResultException and handled by the base class. Any other
        /// exception is reported and then undone. The finally block always resets the tool,
        /// refreshes precise input if the commit came from it, and completes the composite action,
        /// in that order.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Catch unexpected errors.")]
        protected void HandleEditingAction(bool finishedByPreciseInput)
        {
            try
            {
                UndoManager.BeginCompositeMementoAction();

                // Vertices are flattened to Z 0 before the model operation, so the Z of the last
                // clicked point plays no part.
                List<Point3D> points = PointsConverter.SetZ(points3D, 0d);
                // When the mode is neither Union nor Cut, no geometry operation runs, but the
                // completion steps below still do.
                if (ToolDrawingMode == ToolDrawingMode.Union)
                {
                    if (!ToolOperationsHelper.PerformUnion(points, PolygonType.Undefined))
                    {
                        throw new InvalidGeometryOperationResultException("{FF70A099-710D-42C5-80E0-FD31672816FB}", Component.GUI);
                    }
                }
                else if (ToolDrawingMode == ToolDrawingMode.Cut)
                {
                    // The LeaveCuttingPolygon option from the tool configuration decides what the
                    // cut does with the cutting outline.
                    if (!ToolOperationsHelper.PerformCut(points, ToolContext.ToolsConfiguration.LeaveCuttingPolygon, PolygonType.Undefined))
                    {
                        throw new InvalidGeometryOperationResultException("{6A1BF3EA-65EA-41EB-974C-334A357AA9AE}", Component.GUI);
                    }
                }

                // These steps run only after a successful operation; snapping points are refreshed
                // from the changed model.
                OnModelEditionCompleted();
                ToolOperationsHelper.RefineModel();
                UpdateStructuralModelSnappingPoints();
            }
            catch (ModelValidationException ex)
            {
                HandleModelValidationException(ex);
            }
            catch (InvalidGeometryOperationResultException ex)
            {
                HandleInvalidGeometryResultException(ex);
            }
            catch (Exception ex)
            {
                ErrorsHandlingService.HandleUnexpectedException(ex, "{ACD68B9E-B58F-46E8-A5A3-3D8F92B49F08}", ToolInfo);
                // Undo runs while the composite action is still open, before finally completes it.
                UndoManager.Undo(false);
            }
            finally
            {
                // Cancel runs whatever the outcome, so a failed polygon is discarded as well and
                // the tool returns to SelectStartPoint.
                Cancel();
                if (finishedByPreciseInput)
                {
                    PreciseInputProvider.Update(MyPrepareParameters(false));
                }
                UndoManager.CompleteCompositeMementoAction();
            }
        }

        /// <summary>
        /// First tries to snap orthogonally from the anchor onto the vertices already drawn, passed
        /// as 2D points sorted by X then Y. If that finds nothing, it falls back to orthogonal
        /// snapping with the project's snapping modes.
        /// </summary>
        protected SnapResult PerformSnapInOrthogonalMode(Point3D currentPosition)
        {
            Point3D? snappedPoint = SnappingProvider.PerformSnapInOrthogonalMode(
                PointsConverter.ToPoints2D(SelectedPoints)
                    .OrderBy(item => item.X)
                    .ThenBy(item => item.Y)
                    .ToList(),
                currentPosition,
                SnappingProvider.MaxDistance,
                currentLineStartPoint,
                ProjectContext.MainModel.WorkspaceBoundingBoxData);
            if (snappedPoint != null)
            {
                return new SnapResult(SnapPointOrigin.Orthogonal, snappedPoint.Value);
            }
            return SnappingProvider.PerformSnapInOrthogonalMode(ProjectContext.SnappingModes, currentPosition, currentLineStartPoint, ProjectContext.MainModel.WorkspaceBoundingBoxData);
        }

        /// <summary>
        /// Sends the point to the start or next-point handler by state; the result of
        /// HandleNextPoint is ignored, so a rejected point simply leaves the drawing unchanged. For
        /// precise input, the parameters are rebuilt so that the prompt matches the new state.
        /// </summary>
        public override void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
            base.HandleInputPoint(point3D, isPreciseInput);
            if (ToolState == EditorStateType.SelectStartPoint)
            {
                HandleStartPoint(point3D);
            }
            else if (ToolState == EditorStateType.SelectEndPoint)
            {
                HandleNextPoint(point3D);
            }
            if (isPreciseInput)
            {
                PreciseInputProvider.Update(MyPrepareParameters(false));
            }
        }

        /// <summary>
        /// In SelectStartPoint it only snaps and marks while the cursor is inside the workspace, if
        /// DrawOnlyInWorkspace requires that. Later, the position is first narrowed to the
        /// workspace from the anchor, and the move is ignored when narrowing yields null. In
        /// orthogonal mode the preview follows the snapped point with Z set to 0; otherwise it
        /// follows the narrowed position while the marker shows the snap.
        /// </summary>
        protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            base.OnEditorMousePositionChanged(previousPosition, currentPosition);
            if (ToolState == EditorStateType.SelectStartPoint)
            {
                if (DrawOnlyInWorkspace == false || ToolOperationsHelper.IsVisualPointInWorkspace(currentPosition))
                {
                    SnapResult snapPoint = PerformSnap(currentPosition);
                    SnapPointsMarker.Mark(snapPoint);
                    LastSnappedPosition = snapPoint.Point;
                }
            }
            else
            {
                Point3D? moveToPosition = currentPosition;
                if (DrawOnlyInWorkspace)
                {
                    moveToPosition = ToolOperationsHelper.NarrowVisualPointToWorkspace(currentLineStartPoint, currentPosition);
                    if (moveToPosition == null)
                    {
                        return;
                    }
                }
                if (IsOrthogonalModeEnabled)
                {
                    SnapResult snapPoint = PerformSnapInOrthogonalMode(moveToPosition.Value);
                    SnapPointsMarker.Mark(snapPoint);
                    LastSnappedPosition = snapPoint.Point;
                    MyHandleInputPointChanging(new Point3D(snapPoint.Point.X, snapPoint.Point.Y, 0));
                }
                else
                {
                    SnapResult snapPoint = PerformSnap(moveToPosition.Value);
                    SnapPointsMarker.Mark(snapPoint);
                    LastSnappedPosition = snapPoint.Point;
                    MyHandleInputPointChanging(moveToPosition.Value);
                }
            }
        }

        /// <summary>
        /// Right-click tries to close the outline; when that is refused, nothing changes.
        /// </summary>
        protected override void OnEditorMouseRightButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            HandleFinishAction();
        }

        /// <summary>
        /// Applies the same narrowing and snapping as mouse movement, then feeds the point in as
        /// non-precise input. Clicks with no position, with no snap result, or outside the
        /// workspace are ignored. The remembered snapped position is updated only for accepted
        /// clicks.
        /// </summary>
        protected override void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            Point3D? mousePosition = GetMousePosition(mouseButtonEventArgs);
            if (mousePosition == null)
            {
                return;
            }
            if (ToolState == EditorStateType.SelectEndPoint && DrawOnlyInWorkspace)
            {
                mousePosition = ToolOperationsHelper.NarrowVisualPointToWorkspace(points3D.Last(), mousePosition.Value);
                if (mousePosition == null)
                {
                    return;
                }
            }
            Point3D? point3D;
            if (IsOrthogonalModeEnabled && ToolState == EditorStateType.SelectEndPoint)
            {
                SnapResult snappedPoint = PerformSnapInOrthogonalMode(mousePosition.Value);
                point3D = new Point3D(snappedPoint.Point.X, snappedPoint.Point.Y, 0);
                
                if (point3D == null || (DrawOnlyInWorkspace && ToolOperationsHelper.IsVisualPointInWorkspace(point3D) == false))
                {
                    return;
                }
            }
            else
            {
                point3D = SnapResultConverter.ToNullablePoint3D(PerformSnap(mousePosition.Value));
                if (point3D == null || (DrawOnlyInWorkspace && ToolOperationsHelper.IsVisualPointInWorkspace(point3D) == false))
                {
                    return;
                }
            }
            LastSnappedPosition = point3D.Value;
            HandleInputPoint(point3D.Value, false);
        }

        /// <summary>
        /// Shows the cross marker at the typed point and moves the preview there without adding a
        /// vertex; missing arguments and unparsable input are ignored.
        /// </summary>
        protected override void OnPreciseInputChanged(PreciseInputChangedEventArgs preciseInputChangedEventArgs)
        {
            if (preciseInputChangedEventArgs == null)
            {
                return;
            }
            Point3D? point3D = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputChangedEventArgs);
            if (point3D != null)
            {
                ModelEditorControl.AddToView(crossIndicatorDrawingResult);
                crossIndicatorDrawingResult.CenterPoint = point3D.Value;
                MyHandleInputPointChanging(point3D.Value);
            }
        }

        /// <summary>
        /// Completed precise input is entered as a vertex, flagged as precise so the input
        /// parameters are refreshed afterwards.
        /// </summary>
        protected override void OnPreciseInputCompleted(PreciseInputCompletedEventArgs preciseInputCompletedEventArgs)
        {
            Point3D? point3D = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputCompletedEventArgs);
            if (point3D != null)
            {
                HandleInputPoint(point3D.Value, true);
            }
        }

        /// <summary>
        /// Rescales the cross marker before showing precise input, with the current values reset.
        /// </summary>
        protected override void RequestPreciseInput()
        {
            SetCurrentScale(crossIndicatorDrawingResult);
            PreciseInputProvider.Show(MyPrepareParameters(true));
        }

        protected override void OnPreciseInputClosed()
        {
            ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);
        }

        /// <summary>
        /// Keeps the cross marker's scale matched to the camera distance.
        /// </summary>
        protected override void OnCameraDistanceChanged(CameraDistanceChangedEventArgs cameraDistanceChangedEventArgs)
        {
            if (cameraDistanceChangedEventArgs == null)
            {
                return;
            }
            SetCurrentScale(crossIndicatorDrawingResult);
        }

        /// <summary>
        /// Fences are only meaningful once an anchor exists, so they are drawn only in
        /// SelectEndPoint.
        /// </summary>
        protected override void OnOrthogonalModeKeyDown()
        {
            if (ToolState == EditorStateType.SelectEndPoint)
            {
                ModelEditorViewModel.DrawOrthogonalFences(currentLineStartPoint, StructuralModel.WorkspaceBoundingBoxData);
            }
        }

        protected override void OnOrthogonalModeKeyUp()
        {
            ModelEditorViewModel.RemoveOrthogonalFences();
        }

        /// <summary>
        /// Redraws or removes fences when the setting changes, so fences shown match the setting
        /// and state.
        /// </summary>
        protected override void OnOrthogonalModeSettingChanged()
        {
            base.OnOrthogonalModeSettingChanged();
            if (SettingsProvider.IsOrthogonalModeEnabled && ToolState == EditorStateType.SelectEndPoint)
            {
                ModelEditorViewModel.DrawOrthogonalFences(currentLineStartPoint, StructuralModel.WorkspaceBoundingBoxData);
            }
            else
            {
                ModelEditorViewModel.RemoveOrthogonalFences();
            }
        }

        protected SnapResult PerformSnap(Point3D currentPosition)
        {
            return SnappingProvider.PerformSnap(ProjectContext.SnappingModes, currentPosition);
        }

        /// <summary>
        /// Returns null when no main model is loaded. Otherwise it builds the precise-input
        /// parameters from the workspace bounds, the initial coordinates, this validator and the
        /// prompt for the current state.
        /// </summary>
        private PreciseInputParameters MyPrepareParameters(bool resetCurrentValues)
        {
            IMainModel mainModel = ProjectContext.MainModel;
            if (mainModel == null)
            {
                return null;
            }

            return PreciseInputProviderParametersHelper.PrepareInitializeInputParameters(new PrepareInitializeInputParametersData
            {
                WorkspaceSize = mainModel.WorkspaceBoundingBoxData,
                OwnerControl = ModelEditorViewModel.View.ParentControl,
                VisualCoordinate = GetInitialCoordinatesForPreciseInput(),
                IsInitialCoordinate = true,
                CoordinateValidator = this,
                ResetCurrentValues = resetCurrentValues,
                RelativeCoordinate = GetInitialLogicalRelativeCoordinateForPreciseInput(),
                Message = stateMessages[ToolState],
                ProjectContext = ProjectContext
            });
        }

        /// <summary>
        /// Only updates the rubber-band segment while a vertex is being chosen and previews are on;
        /// it uses the same Z offset as the other preview lines.
        /// </summary>
        private void MyHandleInputPointChanging(Point3D point)
        {
            if (DrawPreview && ToolState == EditorStateType.SelectEndPoint)
            {
                currentLineDrawingResult.Positions = PointsConverter.OffsetZ(new[] { currentLineStartPoint, point }, 0.032);
            }
        }

        /// <summary>
        /// Returns false when newPoint lies on any existing edge, or when the segment from the last
        /// vertex to newPoint overlaps any existing edge. A null newPoint, as in the closing case,
        /// always returns true.
        /// </summary>
        private static bool MyCheckIfNewPointIsCollinearWithExistingSegments(Point3D? newPoint, IList<Point> points2D)
        {
            if (newPoint != null)
            {
                Point point = PointsConverter.ToPoint2D(newPoint.Value);
                foreach (SegmentData segment in SegmentGeometry.CreateSegments(points2D))
                {
                    if (SegmentGeometry.DoesLieOnSegment(segment, point))
                    {
                        return false;
                    }
                    if (SegmentGeometry.AreOverlapping(segment, new SegmentData(points2D.Last(), new Point(newPoint.Value.X, newPoint.Value.Y)), true))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a list of point pairs, one pair per edge: vertices A,B,C give A,B,B,C. Fewer than
        /// two vertices means there are no edges, so nothing is drawn.
        /// </summary>
        private void MyUpdatePolyline()
        {
            if (points3D.Count < 2)
            {
                return;
            }

            ModelEditorControl.AddToView(polylineDrawingResult);
            List<Point3D> points = new List<Point3D>();

            for (int i = 1; i < points3D.Count; i++)
            {
                points.Add(points3D[i - 1]);
                points.Add(points3D[i]);
            }

            polylineDrawingResult.Positions = PointsConverter.OffsetZ(points, 0.032);
        }

        /// <summary>
        /// Shows a segment 0.1 long in the +X direction from the start point, which the next mouse
        /// move or typed point replaces.
        /// </summary>
        private void MyStartNewLine(Point3D startPoint)
        {
            if (DrawPreview == false)
            {
                return;
            }

            ModelEditorControl.AddToView(currentLineDrawingResult);
            currentLineDrawingResult.Positions = PointsConverter.OffsetZ(new[] { startPoint, new Point3D(startPoint.X + 0.1, startPoint.Y, startPoint.Z) }, 0.032);
        }

        /// <summary>
        /// The cursor is disposed whatever the value of disposing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            cursor.Dispose();
        }

        /// <summary>
        /// Suppresses finalization after disposing, following the usual dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
