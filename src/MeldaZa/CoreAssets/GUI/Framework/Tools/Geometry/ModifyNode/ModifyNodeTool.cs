/*
 * Lets the user move one existing point of the model: a vertex of a shape polygon, an endpoint of
 * a linear object, or a node. The user picks it with a click, then chooses its new location by
 * mouse or by precise input. The tool is a two-state machine: in SelectExistingPoint a click snaps
 * to a visible vertex and records the target, and in SelectNewLocation mouse moves draw a preview
 * until a click or typed coordinate commits the move as one composite undo action. Cancel clears
 * all pick state and previews and runs after every commit. The Delete key removes selected nodes,
 * limited to the selected shape or linear object when one is set.
 */
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.PreciseInput;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Selection;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Geometry.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using CustomCursors = MeldaZa.CoreAssets.GUI.SharedResources.CustomCursors;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class ModifyNodeTool : SelectionToolBase, IDisposable, IModifyNodeTool, ICoordinateValidator
    {
        /// <summary>
        /// Preview polyline showing the edges next to the point being moved, or the linear object's
        /// segment; added by MyUpdatePolyLine and removed by Cancel.
        /// </summary>
        private readonly IPolylineDrawingResult polylineDrawingResult;
        /// <summary>
        /// Point marker drawn at the snapped cursor position when only a node is being moved,
        /// because MyUpdatePolyLine draws nothing in that case.
        /// </summary>
        private readonly IPointsDrawingResult pointsDrawingResult;
        /// <summary>
        /// Data for the picked polygon vertex: its points, the indexes to rewrite, the two
        /// neighbouring points and the edges used for validation. It is null when no shape vertex
        /// is being edited.
        /// </summary>
        private ModifyNodeShapeData modifyNodeShapeData;
        private NodeModel clickedNode;
        private LinearObject clickedLinearObject;
        /// <summary>
        /// The clicked endpoint of clickedLinearObject; comparing it with StartPoint decides which
        /// end moves.
        /// </summary>
        private Point clickedLinearObjectPoint;
        private ModifyPolygonToolEditionState modifyPolygonToolEditionState;
        /// <summary>
        /// Raw position of the click that entered SelectNewLocation. Mouse-up uses it as a drag
        /// threshold origin, and validation rejects moving a vertex back onto it.
        /// </summary>
        private Point3D? originalPoint;
        /// <summary>
        /// Z value given to linear object preview points through PointsConverter.SetZ.
        /// </summary>
        private const double LinearObjectPolyLineThickness = 0.032;
        private ToolDrawingMode toolDrawingMode;
        /// <summary>
        /// Owned by the tool and released in Dispose.
        /// </summary>
        private readonly Cursor cursor;
        private readonly ICrossIndicatorDrawingResult crossIndicatorDrawingResult;
        /// <summary>
        /// Backing fields of SelectedShape and SelectedLinearObject; these narrow which objects
        /// picking and deletion consider.
        /// </summary>
        private ShapeDataModel selectedShape;
        private LinearObject selectedLinearObject;
        /// <summary>
        /// Passed to every temporary NodeModel created as a selection marker.
        /// </summary>
        private readonly IAssignmentsFactory assignmentsFactory;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ModifyNodeTool([NotNull] IToolContext toolContext, [NotNull] IModifyNodeOptionsView modifyNodeOptionsView, IAssignmentsFactory assignmentsFactory)
            : base(toolContext)
        {
            this.assignmentsFactory = assignmentsFactory;

            ValidationHelper.IsNotNull(modifyNodeOptionsView, "modifyNodeOptionsView", Component.GUIFramework, "{5FF86DCA-8669-40C3-9456-A8C2150B403C}");
            Header = Strings.StringModifyNode;
            IconImage = ToolContext.ResourcesHelper.ImageFromResourceBitmap(ToolsIcons.ModifyNode);
            toolDrawingMode = ToolDrawingMode.Union;
            // Binds the options view to this tool so it can read and set ToolDrawingMode.
            modifyNodeOptionsView.DataContext = this;
            ToolOptionsEditor = modifyNodeOptionsView;

            // Drawing results are created once and reused across activations; Activate applies
            // their colours and sizes each time.
            polylineDrawingResult = ToolContext.DrawingResultsFactory.CreatePolylineDrawingResult();
            pointsDrawingResult = ToolContext.DrawingResultsFactory.CreatePointsDrawingResult();
            crossIndicatorDrawingResult = ToolContext.DrawingResultsFactory.CreateCrossIndicatorDrawingResult();
            cursor = ToolContext.ResourcesHelper.CreateCursor(CustomCursors.Cursors.Arrow);
            // Turns on the base class's extended and rectangle selection with the nodes selector;
            // this machinery handles clicks that don't start an edit.
            EnableExtendedSelectionMode = true;
            EnableSelectionRectangle = true;
            ActivateSelector<INodesSelector>();
            HelpId = HelpIdentifiers.ToolModifyNode;
        }

        /// <summary>
        /// Chooses between PerformUnion and PerformCut after a shape vertex move, and tells
        /// RemoveNodes whether union mode is on. Change notifications are raised only when the
        /// value actually changes.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public ToolDrawingMode ToolDrawingMode
        {
            get
            {
                return toolDrawingMode;
            }

            set
            {
                if (toolDrawingMode != value)
                {
                    RaisePropertyChanging("ToolDrawingMode");
                    toolDrawingMode = value;
                    RaisePropertyChanged("ToolDrawingMode");
                }
            }
        }

        /// <summary>
        /// Setter deselects the previous shape, then stores and selects the new one. Assigning null
        /// only deselects, and assigning the same shape deselects and reselects it.
        /// </summary>
        private ShapeDataModel SelectedShape
        {
            get
            {
                return selectedShape;
            }

            set
            {
                if (selectedShape != null)
                {
                    DeselectObject(selectedShape);
                }

                selectedShape = value;
                if (value != null)
                {
                    SelectObject(value, true);
                }
            }
        }

        /// <summary>
        /// Same deselect-then-select pattern as SelectedShape, for the linear object that scopes
        /// picking and deletion.
        /// </summary>
        private LinearObject SelectedLinearObject
        {
            get
            {
                return selectedLinearObject;
            }
            set
            {
                if (selectedLinearObject != null)
                {
                    DeselectObject(selectedLinearObject);
                }
                selectedLinearObject = value;
                if (value != null)
                {
                    SelectObject(value, true);
                }
            }
        }

        /// <summary>
        /// Stores the node whose location will change; it raises no notification and does not touch
        /// the selection.
        /// </summary>
        private NodeModel ClickedNode
        {
            get
            {
                return clickedNode;
            }

            set
            {
                if (!ReferenceEquals(clickedNode, value))
                {
                    clickedNode = value;
                }
            }
        }

        /// <summary>
        /// Reapplies the settings on every activation so that changed visualization settings take
        /// effect, and always starts in SelectExistingPoint.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            modifyPolygonToolEditionState = ModifyPolygonToolEditionState.SelectExistingPoint;
            // Sizes the cross indicator for the current camera; OnCameraDistanceChanged repeats
            // this on zoom.
            SetCurrentScale(crossIndicatorDrawingResult);
            polylineDrawingResult.LineColor = SettingsProvider.VisualizationDrawingToolNewFigureEdgeColor;
            polylineDrawingResult.LineThickness = SettingsProvider.VisualizationDrawingToolNewFigureEdgeThickness;
            pointsDrawingResult.PointColor = SettingsProvider.VisualizationDrawingToolNewFigureFillColor;
            pointsDrawingResult.PointSize = SettingsProvider.VisualizationDrawCircleUsingTangentPointsPointSize;
            ToolsHelper.ConfigureSnapPointsMarker(SnapPointsMarker, SettingsProvider);
            ModelEditorControl.SetCursor(cursor, false);
            var toolOptionsEditor = ToolOptionsEditor as IModifyNodeOptionsView;
            if (toolOptionsEditor != null)
            {
                toolOptionsEditor.RefreshLayout();
            }
        }
        
        /// <summary>
        /// Cancel runs first so previews and pick state are gone. Both scoping selections are
        /// cleared while the tool is still active, and only then does the base deactivate.
        /// </summary>
        public override void Deactivate()
        {
            Cancel();
            UnregisterEvents(null);
            ModelEditorControl.SetCursor(Cursors.Arrow, false);
            SelectedShape = null;
            SelectedLinearObject = null;
            base.Deactivate();
        }

        /// <summary>
        /// Returns to SelectExistingPoint and drops every pick, preview and snap marker.
        /// SelectedShape and SelectedLinearObject are left in place, so the user's scope survives
        /// from one edit to the next.
        /// </summary>
        public override void Cancel()
        {
            modifyPolygonToolEditionState = ModifyPolygonToolEditionState.SelectExistingPoint;
            ClickedNode = null;
            modifyNodeShapeData = null;
            clickedLinearObject = null;
            SnapPointsMarker.Mark(null);
            ModelEditorControl.RemoveFromView(polylineDrawingResult);
            ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);
            ModelEditorControl.RemoveFromView(pointsDrawingResult);
            originalPoint = null;
            IsWorking = false;
            base.Cancel();
        }

        /// <summary>
        /// Registered as CoordinateValidator in MyPrepareParameters. It returns null for an
        /// acceptable point, and otherwise a message that is shown to the user.
        /// </summary>
        public string ValidateCoordinate(CoordinatePart coordinatePart, Point point)
        {
            Point3D point3D = PointsConverter.ToPoint3D(point);
            if (!MyIsPolygonVertexModificationValid(point3D))
            {
                return Strings.StringCouldNotMovePointToTheSpecifiedLocation.Dot();
            }

            return null;
        }

        /// <summary>
        /// Adds snapping to shape vertices on top of the base modes whenever precise input is used.
        /// </summary>
        protected override SnappingModes GetSnappingModeForPreciseInput()
        {
            return base.GetSnappingModeForPreciseInput() | SnappingModes.ShapeVertex;
        }

        /// <summary>
        /// Precise input only makes sense once a point has been picked, so the dialog is shown only
        /// in SelectNewLocation, with its values reset.
        /// </summary>
        protected override void RequestPreciseInput()
        {
            if (modifyPolygonToolEditionState == ModifyPolygonToolEditionState.SelectNewLocation)
            {
                PreciseInputProvider.Show(MyPrepareParameters(true));
            }
        }

        /// <summary>
        /// Live preview only: the cross indicator and polyline follow the typed coordinate, and
        /// nothing is committed. Unparsable input is ignored.
        /// </summary>
        protected override void OnPreciseInputChanged(PreciseInputChangedEventArgs preciseInputChangedEventArgs)
        {
            Point3D? point = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputChangedEventArgs);
            if (!point.HasValue)
            {
                return;
            }
            ModelEditorControl.AddToView(crossIndicatorDrawingResult);
            crossIndicatorDrawingResult.CenterPoint = point.Value;
            MyUpdatePolyLine(point.Value);
        }

        /// <summary>
        /// A completed entry takes the same path as a mouse click.
        /// </summary>
        protected override void OnPreciseInputCompleted(PreciseInputCompletedEventArgs preciseInputCompletedEventArgs)
        {
            Point3D? point = PreciseInputProviderParametersHelper.ParseInputPoint(preciseInputCompletedEventArgs);
            if (!point.HasValue)
            {
                return;
            }
            HandleInputPoint(point.Value, true);
        }

        protected override void OnPreciseInputClosed()
        {
            ModelEditorControl.RemoveFromView(crossIndicatorDrawingResult);
        }

        /// <summary>
        /// Picking starts on press, and only in SelectExistingPoint; in SelectNewLocation the
        /// commit happens on release. Keyboard focus goes to the editor so that a later Delete key
        /// press is delivered to it.
        /// </summary>
        protected override void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (modifyPolygonToolEditionState != ModifyPolygonToolEditionState.SelectExistingPoint)
            {
                return;
            }
            ToolContext.MouseAndKeyboardService.SetFocusTo(ModelEditorControl);
            Point3D? position = GetMousePosition(mouseButtonEventArgs);
            if (!position.HasValue)
            {
                return;
            }
            HandleInputPoint(position.Value, false);
        }

        /// <summary>
        /// In SelectExistingPoint the release finishes selection. In SelectNewLocation it commits a
        /// drag: for example, with a threshold of 5, a release 3 units from originalPoint is
        /// ignored and the tool stays in SelectNewLocation, so the next release far enough away
        /// commits.
        /// </summary>
        protected override void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
            Point3D? maybeMousePosition = GetMousePosition(mouseButtonEventArgs);
            if (!maybeMousePosition.HasValue)
            {
                return;
            }
            Point3D mousePosition = maybeMousePosition.Value;
            if (modifyPolygonToolEditionState == ModifyPolygonToolEditionState.SelectExistingPoint)
            {
                // Read before the base handler runs, so the flags reflect the gesture that is just
                // ending.
                bool hasUserIntendedToSelectNode = IsInExtendedSelectionMode || IsSelectionRectangleDrawn;
                base.OnEditorMouseLeftButtonUp(mouseButtonEventArgs);
                MyTrySelectModelObjectsForNarrowerNodeSelectionButtonUp(hasUserIntendedToSelectNode, mousePosition);
            } else {
                if (originalPoint == null)
                {
                    return;
                }
                if (GeometryHelper.Distance(mousePosition, (Point3D)originalPoint) < SettingsProvider.SelectionMouseMoveThreshold)
                {
                    return;
                }
                // A null from narrowing or from snapping aborts the commit and leaves the edit
                // pending.
                var narrowMousePosition = MyNarrowPointToWorkspace(mousePosition);
                if (narrowMousePosition == null)
                {
                    return;
                }
                var snappedPoint = SnapResultConverter.ToNullablePoint3D(SnappingProvider.PerformSnap(ProjectContext.SnappingModes, (Point3D)narrowMousePosition));
                if (snappedPoint == null)
                {
                    return;
                }
                HandleInputPoint((Point3D)snappedPoint, false);
            }
        }

        /// <summary>
        /// Shared entry for mouse and precise input. The current state decides whether the point
        /// picks a target or places it.
        /// </summary>
        public override void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
            if (modifyPolygonToolEditionState == ModifyPolygonToolEditionState.SelectExistingPoint)
            {
                MyHandleSelectExistingPoint(point3D);
            }
            else if (modifyPolygonToolEditionState == ModifyPolygonToolEditionState.SelectNewLocation)
            {
                MyChangeModelAfterSelectNewLocation(point3D);
            }
        }

        /// <summary>
        /// The narrowed point replaces the raw one only when narrowing succeeds. LastMousePosition
        /// is updated only inside the workspace. Outside SelectNewLocation the base handler gets
        /// the move, for example to track a selection rectangle.
        /// </summary>
        protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            var currentPositionNarrowed = MyNarrowPointToWorkspace(currentPosition);
            if (currentPositionNarrowed != null)
            {
                currentPosition = (Point3D)currentPositionNarrowed;
            }
            if (ToolOperationsHelper.IsVisualPointInWorkspace(currentPosition))
            {
                LastMousePosition = currentPosition;
            }
            if (modifyPolygonToolEditionState != ModifyPolygonToolEditionState.SelectNewLocation)
            {
                base.OnEditorMousePositionChanged(previousPosition, currentPosition);
                return;
            }
            // Snaps with the project modes and updates the snap marker; with no snap the preview
            // is left unchanged.
            var snappedPosition = MySnap(currentPosition, true);
            if (snappedPosition == null)
            {
                return;
            }
            MyUpdatePolyLine((Point3D)snappedPosition);
            // A node moved on its own has no shape data, so a point marker shows its target
            // instead.
            if (ClickedNode != null && modifyNodeShapeData == null)
            {
                ModelEditorControl.AddToView(pointsDrawingResult);
                pointsDrawingResult.Points = new List<Point3D>() { (Point3D)snappedPosition };
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Unexpected errors catch.")]
        protected override void OnEditorKeyUp(KeyEventArgs eventArgs)
        {
            // By default every selected node is a candidate, and all shapes and linear objects may
            // be affected, including removing shapes. A selected shape narrows this to nodes
            // inside it and to that shape only, without shape removal. A selected linear object
            // then overrides that scope in the same way.
            if (eventArgs != null && eventArgs.Key == Key.Delete)
            {
                var nodesToRemove = SelectedObjects.OfType<NodeModel>().ToList();
                var shapesToRemove = StructuralModel.Shapes.ToList();
                var linearObjectsToRemove = StructuralModel.LinearObjects.ToList();
                bool allowRemovalOfShapes = true;
                if (selectedShape != null)
                {
                    nodesToRemove = nodesToRemove.Where(item => selectedShape.ContainsPoint(item.Location)).ToList();
                    shapesToRemove = new List<ShapeDataModel> { selectedShape };
                    linearObjectsToRemove = new List<LinearObject>();
                    allowRemovalOfShapes = false;
                }
                if (SelectedLinearObject != null)
                {
                    nodesToRemove = nodesToRemove.Where(item => SelectedLinearObject.ContainsPoint(item.Location)).ToList();
                    linearObjectsToRemove = new List<LinearObject> { SelectedLinearObject };
                    shapesToRemove = new List<ShapeDataModel>();
                    allowRemovalOfShapes = false;
                }
                // With nothing to remove, no undo action is opened.
                if (!nodesToRemove.Any())
                {
                    return;
                }
                try
                {
                    IsWorking = true;
                    // The removal, snapping refresh and completion notice form one composite undo
                    // step. An abort or an unexpected error rolls it back. A validation error is
                    // reported without a rollback here.
                    UndoManager.BeginCompositeMementoAction();
                    ToolOperationsHelper.RemoveNodes(nodesToRemove, shapesToRemove, linearObjectsToRemove, ToolDrawingMode == ToolDrawingMode.Union, allowRemovalOfShapes, ToolContext.ToolsConfiguration.RequireUserConfirmationForRemovalOfShapesWhenRemovingNodes, ToolInfo);
                    UpdateStructuralModelSnappingPoints();
                    OnModelEditionCompleted();
                }
                catch (ActionAbortException)
                {
                    UndoManager.Undo(false);
                }
                catch (ModelValidationException catchedException)
                {
                    HandleModelValidationException(catchedException);
                }
                catch (Exception exc)
                {
                    ErrorsHandlingService.HandleUnexpectedException(exc, "{85AD3E0A-4A84-4663-9CBA-B5B1F85D30A9}", ToolInfo);
                    UndoManager.Undo(false);
                }
                finally
                {
                    // Always closes the composite action and clears the selection, the linear
                    // object scope and the pick state, whatever the outcome. SelectedShape is
                    // kept.
                    UndoManager.CompleteCompositeMementoAction();
                    ClearSelection();
                    SelectedLinearObject = null;
                    Cancel();
                    IsWorking = false;
                }
                return;
            }
            base.OnEditorKeyUp(eventArgs);
        }

        /// <summary>
        /// Rescales the cross indicator so it keeps its on-screen size after zooming.
        /// </summary>
        protected override void OnCameraDistanceChanged(CameraDistanceChangedEventArgs cameraDistanceChangedEventArgs)
        {
            base.OnCameraDistanceChanged(cameraDistanceChangedEventArgs);
            if (cameraDistanceChangedEventArgs != null)
            {
                SetCurrentScale(crossIndicatorDrawingResult);
            }
        }

        /// <summary>
        /// Runs only for a plain click with nothing selected after base handling. A hit linear
        /// object is found by matching segment endpoints against the model, and it takes precedence
        /// over shapes. Otherwise the first shape under the point becomes SelectedShape. Hidden
        /// layers are never picked.
        /// </summary>
        private void MyTrySelectModelObjectsForNarrowerNodeSelectionButtonUp(bool userIntendedToSelectNodes, Point3D visualPoint)
        {
            if (!(userIntendedToSelectNodes || SelectedObjects.Any()))
            {
                var result = ModelEditorViewModel.AreLinearObjectsVisible ? SnappingProvider.PickLinearObject(visualPoint) : null;
                if (result != null)
                {
                    var linearObjectAStart = result.Segment.StartPoint;
                    var linearObjectAEnd = result.Segment.EndPoint;
                    SelectedLinearObject = StructuralModel.LinearObjects.FirstOrDefault(item => PointsConverter.AreEqual(item.StartPoint, linearObjectAStart) && PointsConverter.AreEqual(item.EndPoint, linearObjectAEnd));
                }
                else
                {
                    SelectedLinearObject = null;
                }
                SelectedShape = (!ModelEditorViewModel.AreShapesVisible || SelectedLinearObject != null) ? null : StructuralModel.Shapes.FirstOrDefault(item => GeometryHelper.HitTest(item, PointsConverter.ToPoint2D(visualPoint)));
            }
        }

        /// <summary>
        /// The reference point for workspace narrowing depends on what is being edited: the shape's
        /// visual centre for a vertex, the node's location for a node, otherwise none. A null
        /// result means the point is not usable.
        /// </summary>
        private Point3D? MyNarrowPointToWorkspace(Point3D point)
        {
            if (modifyNodeShapeData != null)
            {
                return ToolOperationsHelper.NarrowVisualPointToWorkspace(modifyNodeShapeData.VisualCenterPoint, point);
            }
            if (ClickedNode != null)
            {
                return ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(PointsConverter.ToPoint3D(ClickedNode.Location), point);
            }
            return ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(point);
        }

        /// <summary>
        /// Only shape-vertex snap points within the provider's maximum distance count. The point is
        /// also kept only if its origin layer is visible; for example, a vertex belonging to a
        /// linear object is rejected while linear objects are hidden.
        /// </summary>
        private Point3D? MyPerformSnapToExistinVertex([NotNull] Point3D currentPosition)
        {
            SnapResult snapPointData = SnappingProvider.PerformSnap(SnappingModes.ShapeVertex, currentPosition, SnappingProvider.MaxDistance);
            if (snapPointData != null)
            {
                if (((snapPointData.SnapToPointOrigin == SnapPointOrigin.Shape) && ModelEditorViewModel.AreShapesVisible) ||
                    (snapPointData.SnapToPointOrigin == SnapPointOrigin.LinearObject && ModelEditorViewModel.AreLinearObjectsVisible) ||
                    (snapPointData.SnapToPointOrigin == SnapPointOrigin.Node && ModelEditorViewModel.AreNodesVisible))
                {
                    return snapPointData.Point;
                }
            }
            return null;
        }

        /// <summary>
        /// While picking, only existing vertices are snapped to and no marker is shown. While
        /// placing, the project's snapping modes apply, and a mark request also clears the marker
        /// when there is no snap.
        /// </summary>
        private Point3D? MySnap(Point3D currentPosition, bool mark)
        {
            if (modifyPolygonToolEditionState == ModifyPolygonToolEditionState.SelectExistingPoint)
            {
                return MyPerformSnapToExistinVertex(currentPosition);
            }
            SnappingModes snappingModes = ProjectContext.SnappingModes;
            SnapResult snapPointData = SnappingProvider.PerformSnap(snappingModes, currentPosition);
            if (mark)
            {
                SnapPointsMarker.Mark(snapPointData);
            }
            if (snapPointData == null)
            {
                return null;
            }
            return snapPointData.Point;
        }

        /// <summary>
        /// Returns null when no main model is loaded. The dialog starts from the current
        /// coordinates, validates through this tool, keeps Insert disabled initially and closes
        /// after insertion.
        /// </summary>
        private PreciseInputParameters MyPrepareParameters(bool resetCurrentValues)
        {
            var model = ProjectContext.MainModel;
            if (model == null)
            {
                return null;
            }
            return PreciseInputProviderParametersHelper.PrepareInitializeInputParameters(new PrepareInitializeInputParametersData
            {
                WorkspaceSize = model.WorkspaceBoundingBoxData,
                OwnerControl = ModelEditorViewModel.View.ParentControl,
                VisualCoordinate = GetInitialCoordinatesForPreciseInput(),
                IsInitialCoordinate = true,
                ResetCurrentValues = resetCurrentValues,
                CoordinateValidator = this,
                Message = Strings.StringSelectNewLocation.Dot(),
                CloseAfterInsert = true,
                IsInsertButtonEnabled = false,
                ProjectContext = ProjectContext,
                RelativeCoordinate = GetInitialLogicalRelativeCoordinateForPreciseInput()
            });
        }

        /// <summary>
        /// Returns false to reject the target and keep the edit pending. A node may not be moved
        /// onto a location already holding a node. A shape vertex target must differ from the
        /// current vertex and pass the polygon validation. On success every index listed for update
        /// is overwritten with the new point, and the old location's selection marker is removed.
        /// </summary>
        private bool MyPrepareModifyNodeShapeDataForEdition(Point3D logicalPoint)
        {
            if ((ClickedNode != null) &&
                (StructuralModel.ContainsNode(PointsConverter.ToPoint2D(logicalPoint))))
            {
                return false;
            }
            if (modifyNodeShapeData != null)
            {
                if (!PointsConverter.AreEqual(modifyNodeShapeData.Point3D, logicalPoint) && MyIsPolygonVertexModificationValid(logicalPoint))
                {
                    foreach (int index in modifyNodeShapeData.IndexesOfPointsToUpdate)
                    {
                        RemoveFromSelection(new NodeModel(UndoManager, assignmentsFactory, PointsConverter.ToPoint2D(modifyNodeShapeData.Points3D[index]), NodeType.Shape) { UndoEnabled = false });
                        modifyNodeShapeData.Points3D[index] = logicalPoint;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// After the polygon has been replaced, union mode merges the shape with overlapping shapes
        /// and cut mode cuts with it; any other mode skips both steps. Snapping points, model
        /// refinement and selection highlight are refreshed in every case.
        /// </summary>
        private void MyHandleShapeVertexEditingAction()
        {
            if (ToolDrawingMode == ToolDrawingMode.Union)
            {
                ToolOperationsHelper.PerformUnion(modifyNodeShapeData.Shape, modifyNodeShapeData.PolygonIndex, true, ToolInfo);    
            }
            else if (ToolDrawingMode == ToolDrawingMode.Cut)
            {
                ToolOperationsHelper.PerformCut(modifyNodeShapeData.Shape, ToolInfo);
            }
            UpdateStructuralModelSnappingPoints();
            ToolOperationsHelper.RefineModel();
            MyInvalidateSelectedObjects();
        }

        /// <summary>
        /// Re-resolves the selected shape against the current model. It then redraws the highlight
        /// of that shape and of any selected linear object by deselecting and reselecting them, and
        /// sorts transparency once if anything was reselected.
        /// </summary>
        private void MyInvalidateSelectedObjects()
        {
            List<object> objectsToReselect = new List<object>();
            var shapeToReselect = MyInvalidateSelectedShape();
            if (shapeToReselect != null)
            {
                objectsToReselect.Add(shapeToReselect);
            }
            if (SelectedLinearObject != null)
            {
                objectsToReselect.Add(SelectedLinearObject);
            }
            foreach (object item in objectsToReselect)
            {
                DeselectObject(item);
                SelectObject(item, false);
            }
            if (objectsToReselect.Any())
            {
                ModelEditorControl.TransparencySorter.PerformTransparencySort();
            }
        }

        /// <summary>
        /// Only shape vertex moves are checked; with no shape data or no originalPoint the result
        /// is true. The target must differ from the current vertex, from the original click and
        /// from every polygon point. Neither new neighbour edge may cross a segment except at its
        /// own neighbour end. For example, moving (4,4) of square (0,0),(4,0),(4,4),(0,4) to (-1,2)
        /// makes edge (4,0)-(-1,2) cross (0,0)-(0,4) at (0,1.6), which is rejected if that edge is
        /// among LineSegments.
        /// </summary>
        private bool MyIsPolygonVertexModificationValid(Point3D point3D)
        {
            if ((modifyNodeShapeData != null) && (originalPoint != null))
            {
                var point = PointsConverter.ToPoint2D(point3D);
                if (!PointsConverter.AreEqual(point3D, modifyNodeShapeData.Point3D))
                {
                    if ((originalPoint == null) || (!PointsConverter.AreEqual(point3D, (Point3D)originalPoint)))
                    {
                        if(!modifyNodeShapeData.Points3D.Any(item => PointsConverter.AreEqual(item, point3D)))
                        {
                            var newEdge1 = new SegmentData(PointsConverter.ToPoint2D(modifyNodeShapeData.StartPoint1), point);
                            var newEdge2 = new SegmentData(PointsConverter.ToPoint2D(modifyNodeShapeData.StartPoint2), point);
                            foreach (SegmentData edge in modifyNodeShapeData.LineSegments)
                            {
                                var intersectionPoint = SegmentGeometry.Intersection(edge, newEdge1);
                                if ((intersectionPoint != null) && (!PointsConverter.AreEqual((Point)intersectionPoint, newEdge1.StartPoint)))
                                {
                                    return false;
                                }
                                intersectionPoint = SegmentGeometry.Intersection(edge, newEdge2);
                                if ((intersectionPoint != null) && (!PointsConverter.AreEqual((Point)intersectionPoint, newEdge2.StartPoint)))
                                {
                                    return false;
                                }
                            }
                            return true;
                        }
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Moves the end that matches the clicked endpoint, otherwise the other end. It then swaps
        /// the selection marker from the old point to the new one and redraws all linear objects.
        /// </summary>
        private void MyUpdateLinearObject(Point3D visualPoint)
        {
            if (clickedLinearObject == null)
            {
                return;
            }
            var point = PointsConverter.ToPoint2D(visualPoint);
            if (clickedLinearObjectPoint == clickedLinearObject.StartPoint)
            {
                clickedLinearObject.StartPoint = point;
            } else
            {
                clickedLinearObject.EndPoint = point;
            }
            RemoveFromSelection(new NodeModel(UndoManager, assignmentsFactory, clickedLinearObjectPoint, NodeType.Shape) { UndoEnabled = false });
            AddToSelection(new NodeModel(UndoManager, assignmentsFactory, point, NodeType.Shape) { UndoEnabled = false });
            ModelEditorViewModel.DrawLinearObjects(StructuralModel.LinearObjects);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void MyChangeModelAfterSelectNewLocation(Point3D visualPoint)
        {
            Point3D logicalPoint = visualPoint;
            // A rejected target returns before Cancel, so the tool stays in SelectNewLocation and
            // the user can choose another point.
            if (!MyPrepareModifyNodeShapeDataForEdition(logicalPoint))
            {
                return;
            }
            try
            {
                UndoManager.BeginCompositeMementoAction();
                // The updated points become the polygon at PolygonIndex. The old shape is removed
                // from view before union or cut rebuilds the geometry.
                if (modifyNodeShapeData != null)
                {
                    PolygonData polygon = new PolygonData(modifyNodeShapeData.Points3D);
                    modifyNodeShapeData.Shape.SetPolygon(modifyNodeShapeData.PolygonIndex, polygon, false);
                    ModelEditorViewModel.RemoveFromView(modifyNodeShapeData.Shape);
                    MyHandleShapeVertexEditingAction();
                }
                if (clickedLinearObject != null)
                {
                    MyUpdateLinearObject(visualPoint);
                }
                // This branch can run together with the shape branch, because a free node picked
                // on a shape keeps its shape data.
                if (ClickedNode != null)
                {
                    RemoveFromSelection(new NodeModel(UndoManager, assignmentsFactory, ClickedNode.Location, ClickedNode.NodeType) { UndoEnabled = false });
                    ClickedNode.Location = PointsConverter.ToPoint2D(logicalPoint);
                    ModelEditorViewModel.DrawCustomNodes(StructuralModel.Nodes);
                }
                UpdateStructuralModelSnappingPoints();
                MyInvalidateSelectedObjects();
                OnModelEditionCompleted();
            }
            catch (ModelValidationException catchedException)
            {
                HandleModelValidationException(catchedException);
            }
            catch (InvalidGeometryOperationResultException catchedException)
            {
                HandleInvalidGeometryResultException(catchedException);
            }
            catch (Exception catchedException)
            {
                UndoManager.Undo(false);
                ErrorsHandlingService.HandleUnexpectedException(catchedException, "{847D5BA0-4089-4691-A708-D93BEF745A86}", ToolInfo);
            }
            finally
            {
                // Always closes the composite action and resets the tool to SelectExistingPoint.
                UndoManager.CompleteCompositeMementoAction();
                Cancel();
            }
        }

        /// <summary>
        /// When a linear object is selected, only its endpoints are searched, otherwise those of
        /// every linear object. The first object with an endpoint at the point wins, and its start
        /// is reported when both ends match.
        /// </summary>
        private bool MyTryPickLinearObjectForEdition(Point logicalPoint2D, out LinearObject linearObject, out Point point)
        {
            point = default;
            linearObject = null;
            if (!ModelEditorViewModel.AreLinearObjectsVisible)
            {
                return false;
            }
            List<LinearObject> linearObjectsToSearch = new List<LinearObject>();
            if (SelectedLinearObject != null)
            {
                linearObjectsToSearch.Add(SelectedLinearObject);
            }
            if (!linearObjectsToSearch.Any())
            {
                linearObjectsToSearch.AddRange(StructuralModel.LinearObjects);
            }
            linearObject = linearObjectsToSearch.FirstOrDefault(item => PointsConverter.AreEqual(item.StartPoint, logicalPoint2D) || PointsConverter.AreEqual(item.EndPoint, logicalPoint2D));
            if (linearObject != null)
            {
                point = PointsConverter.AreEqual(logicalPoint2D, linearObject.StartPoint) ? linearObject.StartPoint : linearObject.EndPoint;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces SelectedShape with the model's equal shape, or with null if none is still
        /// present, so later code doesn't work on a shape that is gone.
        /// </summary>
        private ShapeDataModel MyInvalidateSelectedShape()
        {
            if (SelectedShape != null)
            {
                SelectedShape = StructuralModel.Shapes.FirstOrDefault(item => item.Equals(selectedShape));
            }
            return SelectedShape;
        }

        /// <summary>
        /// Searches only the selected shape if it is still in the model, otherwise all shapes;
        /// FindShape's null result means no vertex was hit.
        /// </summary>
        private bool MyTryPickShapeForEdition(Point3D logicalPoint, out ModifyNodeShapeData modifyShapeNodeData)
        {
            modifyShapeNodeData = null;
            if (!ModelEditorViewModel.AreShapesVisible)
            {
                return false;
            }
            List<ShapeDataModel> shapes = new List<ShapeDataModel>();
            var selectedShape = MyInvalidateSelectedShape();
            if (selectedShape != null)
            {
                shapes.Add(selectedShape);
            }
            if (!shapes.Any())
            {
                shapes = StructuralModel.Shapes.ToList();
            }
            modifyShapeNodeData = ModelHelper.FindShape(shapes, logicalPoint);
            return modifyShapeNodeData != null;
        }

        /// <summary>
        /// Returns the first node exactly at the point; hidden nodes are never picked.
        /// </summary>
        private bool MyTryPickNodeForEdition(Point logicalPoint2D, out NodeModel nodeModel)
        {
            nodeModel = null;
            if (!ModelEditorViewModel.AreNodesVisible)
            {
                return false;
            }
            nodeModel = StructuralModel.Nodes.FirstOrDefault(item => PointsConverter.AreEqual(item.Location, logicalPoint2D));
            return nodeModel != null;
        }

        /// <summary>
        /// All three probes run first. Priority: an endpoint of the selected linear object; a
        /// vertex of the selected shape, plus a free node on it when only one shape has that point;
        /// a node that is free, or a shape node on exactly one found shape; any linear object
        /// endpoint; finally whatever shape data was found, possibly none.
        /// </summary>
        private void MyPickExistingShapeNodeOrVertexForEdition(Point3D logicalPoint, Point logicalPoint2D)
        {
            ClickedNode = null;
            clickedLinearObject = null;
            modifyNodeShapeData = null;
            // user clicked to shape
            ModifyNodeShapeData shapeData;
            var shapeFound = MyTryPickShapeForEdition(logicalPoint, out shapeData);
            // Read after MyTryPickShapeForEdition, which may already have reset SelectedShape to
            // null if that shape is no longer in the model.
            var wasShapeSelected = SelectedShape != null;
            // user clicked to linear object
            LinearObject linearObjectData;
            Point linearObjectPoint;
            var linearObjectFound = MyTryPickLinearObjectForEdition(logicalPoint2D, out linearObjectData, out linearObjectPoint);
            var wasLinearObjectSelected = SelectedLinearObject != null;
            // user clicked to node
            NodeModel nodeModel;
            var nodeFound = MyTryPickNodeForEdition(logicalPoint2D, out nodeModel);
            if (wasLinearObjectSelected && linearObjectFound)
            {
                clickedLinearObject = linearObjectData;
                clickedLinearObjectPoint = linearObjectPoint;
                modifyNodeShapeData = null;
                ClearSelection();
                ClickedNode = null;
                return;
            }
            // A vertex shared by two adjacent shapes counts 2 here, so a non-free node there is
            // not picked for moving.
            bool onlyOneShapeHasPointOnIt = StructuralModel.GetNumberOfShapesWithPoint(logicalPoint2D) == 1;
            if (wasShapeSelected && shapeFound)
            {
                modifyNodeShapeData = shapeData;
                if (nodeFound && nodeModel.NodeType == NodeType.Free)
                {
                    if (onlyOneShapeHasPointOnIt)
                    {
                        ClickedNode = nodeModel;
                        ClearSelection();
                        AddToSelection(ClickedNode);
                    }
                }
                return;
            }
            if (nodeFound)
            {
                if (((nodeModel.NodeType == NodeType.Free) || (onlyOneShapeHasPointOnIt && shapeFound)))
                {
                    ClickedNode = nodeModel;
                    ClearSelection();
                    AddToSelection(ClickedNode);
                    // A free node keeps the shape data, so the polygon vertex moves with it; for
                    // other nodes only the node is moved.
                    modifyNodeShapeData = nodeModel.NodeType == NodeType.Free ? shapeData : null;
                    return;
                }
            }
            if (linearObjectFound)
            {
                clickedLinearObject = linearObjectData;
                clickedLinearObjectPoint = linearObjectPoint;
                modifyNodeShapeData = null;
                ClearSelection();
                ClickedNode = null;
                return;
            }
            modifyNodeShapeData = shapeData;
        }

        /// <summary>
        /// An edit starts only when a visible vertex is snapped and no extended or rectangle
        /// selection is under way; otherwise the point goes to normal selection. The logical point
        /// has Z forced to 0.
        /// </summary>
        private void MyHandleSelectExistingPoint(Point3D point3D)
        {
            Point3D? snapped = MyPerformSnapToExistinVertex(point3D);
            if (snapped != null && !IsInExtendedSelectionMode && !IsSelectionRectangleDrawn)
            {
                var logicalPoint3D = PointsConverter.SetZ((Point3D)snapped, 0d);
                var logicalPoint2D = PointsConverter.ToPoint2D(logicalPoint3D);
                MyPickExistingShapeNodeOrVertexForEdition(logicalPoint3D, logicalPoint2D);
                if (modifyNodeShapeData == null && ClickedNode == null && clickedLinearObject == null)
                {
                    HandleSelectionInputPoint(point3D);
                }
                else
                {
                    // The raw click position, not the snapped one, becomes the drag origin.
                    originalPoint = point3D;

                    if (originalPoint == null)
                    {
                        return;
                    }
                    // A node-only edit skips both branches: its marker was added during picking,
                    // and its preview comes from mouse moves.
                    if (modifyNodeShapeData != null)
                    {
                        ClearSelection();
                        AddToSelection(new NodeModel(UndoManager, assignmentsFactory, PointsConverter.ToPoint2D(modifyNodeShapeData.Point3D), NodeType.Shape) { UndoEnabled = false });
                        MyUpdatePolyLine(modifyNodeShapeData.Point3D);
                    }
                    else if (clickedLinearObject != null)
                    {
                        ClearSelection();
                        AddToSelection(new NodeModel(UndoManager, assignmentsFactory, clickedLinearObjectPoint, NodeType.Shape) { UndoEnabled = false });
                        MyUpdatePolyLine(PointsConverter.ToPoint3D(clickedLinearObjectPoint));
                    }
                    modifyPolygonToolEditionState = ModifyPolygonToolEditionState.SelectNewLocation;
                }
                IsWorking = true;
            }
            else
            {
                HandleSelectionInputPoint(point3D);
            }
        }
        
        /// <summary>
        /// For a shape vertex, draws neighbour, moving point, neighbour, with the Z of all three
        /// raised by 0.032 so the line sits above the shape. For a linear object, draws from its
        /// fixed end to the moving point at the constant Z. Node-only edits draw nothing here.
        /// </summary>
        private void MyUpdatePolyLine(Point3D changedPoint)
        {
            if (modifyNodeShapeData != null)
            {
                ModelEditorControl.AddToView(polylineDrawingResult);
                IList<Point3D> points = PointsConverter.OffsetZ(new Point3D[] { modifyNodeShapeData.StartPoint1, changedPoint, modifyNodeShapeData.StartPoint2 }, 0.032);
                polylineDrawingResult.Positions = points;
            }
            else if (clickedLinearObject != null)
            {
                var connectedPointOnLinearObject = clickedLinearObjectPoint == clickedLinearObject.StartPoint ? clickedLinearObject.EndPoint : clickedLinearObject.StartPoint;
                ModelEditorControl.AddToView(polylineDrawingResult);
                Point3D[] points = new Point3D[] { PointsConverter.ToPoint3D(connectedPointOnLinearObject), changedPoint };
                polylineDrawingResult.Positions = PointsConverter.SetZ(points, LinearObjectPolyLineThickness);
            }
        }
        
        /// <summary>
        /// Releases the custom cursor whatever the value of the flag.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            cursor.Dispose();
        }

        /// <summary>
        /// Suppressing finalization means cleanup runs only through this call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// SelectExistingPoint waits for a target to be picked; SelectNewLocation waits for where
        /// the target goes.
        /// </summary>
        private enum ModifyPolygonToolEditionState
        {
            SelectExistingPoint,

            SelectNewLocation
        }
    }
}
