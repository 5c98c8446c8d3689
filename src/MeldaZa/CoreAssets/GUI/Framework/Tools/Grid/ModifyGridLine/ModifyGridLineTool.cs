using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Selection;
using MeldaZa.CoreAssets.GUI.SharedResources;
using MeldaZa.CoreAssets.GUI.SharedResources.Icons.Tools;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;
using CustomCursors = MeldaZa.CoreAssets.GUI.SharedResources.CustomCursors;


namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Grid.ModifyGridLine
{
    public sealed class ModifyGridLineTool : SelectionToolBase, IModifyGridLineTool
    {
        private enum ModifyGridLineToolState
        {
            SelectGridLine,
            GridLineSelectedForMove,
            ModifyCenter
        }

        private readonly IMultilineDrawingResult multilineDrawingResult;
        private readonly IPointsDrawingResult movePointsDrawingResult;

        private readonly IAnnotationDrawingResult annotationDrawingResult;
        private GridLineDefinitionModel selectedAnnotationGridLineDefinition;

        private readonly Cursor moveAllCursor;
        private readonly Cursor moveLeftRight;
        private readonly Cursor moveTopBottom;

        private readonly List<Point> selectedGridLineSnapPoints = new List<Point>();
        private Point3D? mouseLeftButtonDownPosition;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Used by IoC.")]
        public ModifyGridLineTool(IToolContext toolContext, IResourcesHelper resourcesHelper)
            : base(toolContext)
        {
            ValidationHelper.IsNotNull(resourcesHelper, nameof(resourcesHelper), Component.GUIFramework, "{FD26B485-4CC9-47E2-BC43-95AC4A74FC60}");

            Header = Strings.StringModifyGridLine;
            IconImage = resourcesHelper.ImageFromResourceBitmap(ToolsIcons.ModifyGridLine);
            CurrentToolState = ModifyGridLineToolState.SelectGridLine;

            this.movePointsDrawingResult = this.ToolContext.DrawingResultsFactory.CreatePointsDrawingResult();
            this.multilineDrawingResult = this.ToolContext.DrawingResultsFactory.CreateMultilineDrawingResult();
            this.annotationDrawingResult = this.ToolContext.DrawingResultsFactory.CreateAnnotationDrawingResult();

            this.moveAllCursor = resourcesHelper.CreateCursor(CustomCursors.Cursors.Move);
            this.moveLeftRight = resourcesHelper.CreateCursor(CustomCursors.Cursors.MoveEastWest);
            this.moveTopBottom = resourcesHelper.CreateCursor(CustomCursors.Cursors.MoveNorthSouth);

            this.ActivateSelector<IGridLinesSelector>();
            this.HelpId = HelpIdentifiers.ToolModifyGridLine;
        }

        private ModifyGridLineToolState CurrentToolState { get; set; }

        private GridLineDefinitionModel SelectedGridLineDefinition { get; set; }

        public override void Activate()
        {
            this.movePointsDrawingResult.PointColor = this.SettingsProvider.VisualizationEditedGridLineLocationPointColor;
            this.movePointsDrawingResult.PointSize = this.SettingsProvider.VisualizationEditedGridLineLocationPointSize;

            this.annotationDrawingResult.SetAnnotationBackground(this.SettingsProvider.VisualizationSelectedGridLineAnnotationBackgroundColor);
            this.annotationDrawingResult.SetAnnotationForeground(this.SettingsProvider.VisualizationSelectedGridLineAnnotationForegroundColor);
            this.annotationDrawingResult.SetAnnotationBorder(this.SettingsProvider.VisualizationSelectedGridLineAnnotationBorderColor);

            ToolsHelper.ConfigureSnapPointsMarker(this.SnapPointsMarker, this.SettingsProvider);

            this.RegisterEvents(
                ModelEditorControlEventType.MouseLeftButtonDown,
                ModelEditorControlEventType.MouseLeftButtonUp,
                ModelEditorControlEventType.MouseMove);

            this.ModelEditorControl.CameraChanged -= ModelEditorControl_CameraChanged;
            this.ModelEditorControl.CameraChanged += ModelEditorControl_CameraChanged;

            base.Activate();
        }

        public override void Deactivate()
        {
            this.ModelEditorControl.RemoveFromView(this.multilineDrawingResult);

            this.Cancel();
            this.UnregisterEvents();

            this.ModelEditorControl.SetCursor(Cursors.Arrow, false);
            this.SnapPointsMarker.Mark(null);

            this.ModelEditorControl.CameraChanged -= ModelEditorControl_CameraChanged;

            base.Deactivate();
        }

        public override void Cancel()
        {
            this.MyCancel();
            base.Cancel();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Catch for unexpected exceptions.")]
        protected override void OnEditorKeyUp(KeyEventArgs eventArgs)
        {
            if (!this.ModelEditorViewModel.AreGridLinesVisible)
            {
                return;
            }

            if (eventArgs != null && eventArgs.Key == Key.Delete)
            {
                var gridLineDefinitionsToRemove = new List<GridLineDefinitionModel>();
                if (this.SelectedGridLineDefinition != null)
                {
                    gridLineDefinitionsToRemove.AddRange(new[] { this.SelectedGridLineDefinition });
                }

                gridLineDefinitionsToRemove.AddRange(this.SelectedObjects.OfType<GridLineDefinitionModel>());

                if (!(gridLineDefinitionsToRemove.Any()))
                {
                    return;
                }

                try
                {
                    this.IsWorking = true;
                    this.UndoManager.BeginCompositeMementoAction();

                    gridLineDefinitionsToRemove.ForEach(this.ProjectContext.MainModel.RemoveGridLineDefinition);
                    this.ModelEditorViewModel.DrawGrid(this.ProjectContext.MainModel.GridLines);
                    this.ToolContext.SnappingPointsUpdater.UpdateGridSnappingPoints(
                        this.SnappingProvider,
                        this.ProjectContext.MainModel.GridLines);

                    this.OnModelEditionCompleted();
                }
                catch (ModelValidationException exception)
                {
                    this.HandleModelValidationException(exception);
                }
                catch (Exception exception)
                {
                    this.UndoManager.Undo();
                    this.ErrorsHandlingService.HandleUnexpectedException(exception, "{1DBF05F5-290E-4568-B2AC-C8E1BC9894A7}", this.ToolInfo);
                }
                finally
                {
                    this.UndoManager.CompleteCompositeMementoAction();
                    this.Cancel();
                    this.ClearSelection();
                    this.IsWorking = false;
                }

                return;
            }

            if (this.IsInExtendedSelectionMode && this.SelectedGridLineDefinition != null)
            {
                this.SelectObject(this.SelectedGridLineDefinition, false);
            }

            base.OnEditorKeyUp(eventArgs);
        }

        protected override void OnEditorMouseLeftButtonDown(MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (mouseButtonEventArgs != null && this.ModelEditorViewModel.AreGridLinesVisible)
            {
                if (this.IsInExtendedSelectionMode)
                {
                    this.MyEnterExtendedSelectionMode();
                    base.OnEditorMouseLeftButtonDown(mouseButtonEventArgs);

                    return;
                }

                this.ClearSelection();

                Point3D? inputPoint = this.GetMousePosition(mouseButtonEventArgs);
                if (!inputPoint.HasValue)
                {
                    this.Cancel();
                    return;
                }

                var snapResult = this.SnappingProvider.PerformRayProjectedSnap(inputPoint.Value, this.SnappingProvider.MaxDistance);
                if (snapResult == null)
                {
                    this.Cancel();
                    base.OnEditorMouseLeftButtonDown(mouseButtonEventArgs);
                    return;
                }

                var gridLineDefinition = this.ProjectContext.MainModel.GetGridLineDefinition(snapResult.Segment);
                if (gridLineDefinition != null && gridLineDefinition.GridLineData != null)
                {
                    this.mouseLeftButtonDownPosition = inputPoint;
                    this.MyHandleMouseLeftButtonDown(gridLineDefinition, inputPoint.Value);
                }
                else
                {
                    this.Cancel();
                    base.OnEditorMouseLeftButtonDown(mouseButtonEventArgs);
                }
            }
        }

        public override void HandleInputPoint(Point3D point3D, bool isPreciseInput)
        {
            if (!this.ModelEditorViewModel.AreGridLinesVisible)
            {
                return;
            }

            GridLineData newGridLineDefinition = null;
            switch (this.CurrentToolState)
            {
                case ModifyGridLineToolState.ModifyCenter:
                    newGridLineDefinition = this.MyGetGridLineDefinitionAfterCenterUpdate(point3D);
                    break;
                case ModifyGridLineToolState.GridLineSelectedForMove:
                    newGridLineDefinition = this.MyGetGridLineDefinitionAfterLocationUpdate(point3D);
                    break;
            }

            if (newGridLineDefinition != null)
            {
                this.MyHandleGridLineUpdate(newGridLineDefinition);
                base.HandleInputPoint(point3D, isPreciseInput);
                return;
            }
            else
            {
                this.MySetStateAfterModification(
                    this.SelectedGridLineDefinition,
                    this.SelectedGridLineDefinition == null ? null : this.SelectedGridLineDefinition.GridLineData);
            }

            this.HandleSelectionInputPoint(point3D);
        }

        protected override void OnEditorMouseLeftButtonUp(MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (!this.ModelEditorViewModel.AreGridLinesVisible)
            {
                return;
            }

            if (mouseButtonEventArgs == null)
            {
                return;
            }

            if (this.IsInExtendedSelectionMode)
            {
                this.MyEnterExtendedSelectionMode();
                base.OnEditorMouseLeftButtonUp(mouseButtonEventArgs);
                return;
            }

            var mousePosition = this.GetMousePosition(mouseButtonEventArgs);
            if (!mousePosition.HasValue)
            {
                return;
            }

            var snappingResult = this.SnappingProvider.PerformSnap(
                this.ProjectContext.SnappingModes,
                mousePosition.Value);

            if (snappingResult == null)
            {
                return;
            }

            var fixedMousePosition = snappingResult.Point;
            this.HandleInputPoint(fixedMousePosition, false);
        }

        protected override void OnEditorMousePositionChanged(Point3D previousPosition, Point3D currentPosition)
        {
            if (!this.ModelEditorViewModel.AreGridLinesVisible)
            {
                return;
            }

            var snappingResult = this.IsSelectionRectangleDrawn
                ? null
                : this.SnappingProvider.PerformRayProjectedSnap(currentPosition, this.SnappingProvider.MaxDistance);

            var segment = snappingResult?.Segment;
            var gridLine = segment == null ? null : this.ProjectContext.MainModel.GetGridLineDefinition(segment);

            switch (this.CurrentToolState)
            {
                case ModifyGridLineToolState.SelectGridLine:
                    this.MySelectGridLine(gridLine, segment, true);
                    this.MySetCursor(gridLine);

                    if (segment == null)
                    {
                        base.OnEditorMousePositionChanged(previousPosition, currentPosition);
                    }

                    break;
                case ModifyGridLineToolState.GridLineSelectedForMove:
                    this.MySelectGridLineForMove(null, this.MyGetGridLineDefinitionAfterLocationUpdate(currentPosition), false);
                    this.MySetCursor(this.SelectedGridLineDefinition);
                    break;
                case ModifyGridLineToolState.ModifyCenter:
                    break;
            }

            switch (this.CurrentToolState)
            {
                case ModifyGridLineToolState.GridLineSelectedForMove:
                case ModifyGridLineToolState.ModifyCenter:
                    this.SnapPointsMarker.Mark(this.SnappingProvider.PerformSnap(this.ProjectContext.SnappingModes, currentPosition));
                    break;
            }
        }

        private static void ModelEditorControl_CameraChanged(object sender, EventArgs e)
        {
        }

        private void MyEnterExtendedSelectionMode()
        {
            var gridLineDefinitionModel = this.SelectedGridLineDefinition;
            this.MyCancel();

            if (gridLineDefinitionModel != null)
            {
                this.AddToSelection(gridLineDefinitionModel);
            }
        }

        private void MyCancel()
        {
            this.CurrentToolState = ModifyGridLineToolState.SelectGridLine;
            this.MyDeselectGridLineDefinition();

            this.selectedGridLineSnapPoints.Clear();
            this.SelectedGridLineDefinition = null;
            this.mouseLeftButtonDownPosition = null;

            this.SnapPointsMarker.Mark(null);
            this.ModelEditorControl.SetCursor(Cursors.Arrow, false);
        }

        private void MyHandleMouseLeftButtonDown(GridLineDefinitionModel gridLineDefinition, Point3D mousePosition)
        {
            switch (this.CurrentToolState)
            {
                case ModifyGridLineToolState.SelectGridLine:
                case ModifyGridLineToolState.GridLineSelectedForMove:
                    {
                        this.CurrentToolState = ModifyGridLineToolState.GridLineSelectedForMove;
                        this.SelectedGridLineDefinition = gridLineDefinition;

                        if (this.CurrentToolState == ModifyGridLineToolState.GridLineSelectedForMove)
                        {
                            this.MySelectGridLineForMove(this.SelectedGridLineDefinition, this.SelectedGridLineDefinition.GridLineData, false);
                        }

                        this.ModelEditorControl.SetCursor(Cursors.Arrow, false);
                        this.IsWorking = this.SelectedGridLineDefinition != null;
                    }

                    break;
                case ModifyGridLineToolState.ModifyCenter:
                    {
                        var snapPoint = this.SnappingProvider.PerformSnap(
                            this.selectedGridLineSnapPoints,
                            mousePosition,
                            this.SnappingProvider.MaxDistance);

                        if (snapPoint == null && !ReferenceEquals(gridLineDefinition, this.SelectedGridLineDefinition))
                        {
                            this.SelectedGridLineDefinition = gridLineDefinition;
                            this.CurrentToolState = ModifyGridLineToolState.GridLineSelectedForMove;

                            this.MyDeselectGridLineDefinition();
                            this.MySelectGridLineForMove(
                                this.SelectedGridLineDefinition,
                                this.SelectedGridLineDefinition.GridLineData,
                                false);
                            return;
                        }

                        if (snapPoint == null)
                        {
                            this.Cancel();
                            return;
                        }

                        this.CurrentToolState = ModifyGridLineToolState.ModifyCenter;
                        this.MySetCursor(null);
                        this.IsWorking = this.SelectedGridLineDefinition != null;
                    }

                    break;
            }
        }

        private void MySetCursor(GridLineDefinitionModel gridLineDefinition)
        {
            if (gridLineDefinition == null)
            {
                this.ModelEditorControl.SetCursor(Cursors.Arrow, false);
                return;
            }

            if (!this.ModelEditorControl.IsCameraInDefault2DPosition())
            {
                this.ModelEditorControl.SetCursor(this.moveAllCursor, false);
                return;
            }

            if (gridLineDefinition.GridLineData.IsRightAngle)
            {
                this.ModelEditorControl.SetCursor(this.moveLeftRight, false);
            }
            else if (gridLineDefinition.GridLineData.IsZeroAngle)
            {
                this.ModelEditorControl.SetCursor(this.moveTopBottom, false);
            }
            else
            {
                this.ModelEditorControl.SetCursor(this.moveAllCursor, false);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "Catch for unexpected exceptions.")]
        private void MyHandleGridLineUpdate(GridLineData newGridLineData)
        {
            if (newGridLineData == null)
            {
                this.Cancel();
                return;
            }

            try
            {
                this.UndoManager.BeginCompositeMementoAction();

                GridLineDefinitionModel newGridLineDefinitionModel;
                var gridLineDefinitionModelWithNewLine = this.ProjectContext.MainModel.GetGridLineDefinition(newGridLineData.LineSegment);
                if (gridLineDefinitionModelWithNewLine != null && !ReferenceEquals(gridLineDefinitionModelWithNewLine, this.SelectedGridLineDefinition))
                {
                    newGridLineData = gridLineDefinitionModelWithNewLine.GridLineData;
                    this.ProjectContext.MainModel.RemoveGridLineDefinition(this.SelectedGridLineDefinition);
                    newGridLineDefinitionModel = null;
                }
                else
                {
                    newGridLineDefinitionModel = new GridLineDefinitionModel(newGridLineData, this.SelectedGridLineDefinition.Label);
                    this.ProjectContext.MainModel.ReplaceGridLineDefinition(newGridLineDefinitionModel, this.SelectedGridLineDefinition);
                    this.SelectedGridLineDefinition = newGridLineDefinitionModel;
                }

                this.ModelEditorViewModel.DrawGrid(this.ProjectContext.MainModel.GridLines);
                this.MySetStateAfterModification(newGridLineDefinitionModel, newGridLineData);

                if (newGridLineDefinitionModel != null)
                {
                    var annotationCenterPoint = this.ModelEditorViewModel.GetExistingGridLineAnnotationCenterPoint(newGridLineDefinitionModel);
                    this.MySelectGridLineAnnotation(newGridLineDefinitionModel, annotationCenterPoint, true);
                }
                else
                {
                    this.ModelEditorControl.RemoveFromView(this.multilineDrawingResult);
                    this.ModelEditorControl.RemoveFromView(this.annotationDrawingResult);
                }

                if (this.SelectedGridLineDefinition != null)
                {
                    this.SelectedGridLineDefinition = newGridLineDefinitionModel;
                }

                this.ToolContext.SnappingPointsUpdater.UpdateGridSnappingPoints(
                   this.SnappingProvider,
                   this.ProjectContext.MainModel.GridLines);

                this.OnModelEditionCompleted();
            }
            catch (ModelValidationException exception)
            {
                this.HandleModelValidationException(exception);
            }
            catch (Exception exception)
            {
                this.UndoManager.Undo();
                this.ErrorsHandlingService.HandleUnexpectedException(exception, "{79643042-D114-47E0-B363-54DB6400FDAC}", this.ToolInfo);
            }
            finally
            {
                this.UndoManager.CompleteCompositeMementoAction();
                this.ModelEditorControl.SetCursor(Cursors.Arrow, false);
                this.SnapPointsMarker.Mark(null);
                this.IsWorking = false;
            }
        }

        private void MySetStateAfterModification(
            GridLineDefinitionModel gridLineDefinitionModel,
            GridLineData gridLineDefinition)
        {
            if (this.CurrentToolState == ModifyGridLineToolState.GridLineSelectedForMove)
            {
                this.CurrentToolState = ModifyGridLineToolState.SelectGridLine;
                this.SelectedGridLineDefinition = null;
            }

            if (this.CurrentToolState == ModifyGridLineToolState.GridLineSelectedForMove)
            {
                this.MySelectGridLineForMove(gridLineDefinitionModel, gridLineDefinition, false);
            }
        }

        private GridLineData MyGetGridLineDefinitionAfterCenterUpdate(Point3D rawPposition)
        {
            var position = PointsConverter.ToPoint2D(rawPposition);
            var potentialCenterOnSelectedGridLine =
                SegmentGeometry.CalculateClosestPointOnSegment(this.SelectedGridLineDefinition.GridLineData.LineSegment, position);
            if (!potentialCenterOnSelectedGridLine.HasValue)
            {
                return null;
            }

            if (GeometryHelper.Distance(position, potentialCenterOnSelectedGridLine.Value) > this.SnappingProvider.MaxDistance * 2.0)
            {
                return null;
            }

            return new GridLineData(
                potentialCenterOnSelectedGridLine.Value,
                this.SelectedGridLineDefinition.Angle,
                this.SelectedGridLineDefinition.GridLineData.EditorWorkspaceSize);
        }

        private GridLineData MyGetGridLineDefinitionAfterLocationUpdate(Point3D rawPosition)
        {
            var visualPointForExistingGridLine = this.ToolOperationsHelper.NarrowVisualPointToWorkspaceConstrained(rawPosition);
            if (!visualPointForExistingGridLine.HasValue)
            {
                return null;
            }

            rawPosition = visualPointForExistingGridLine.Value;
            return new GridLineData(
                PointsConverter.ToPoint2D(rawPosition),
                this.SelectedGridLineDefinition.Angle,
                this.SelectedGridLineDefinition.GridLineData.EditorWorkspaceSize);
        }

        private void MyDeselectGridLineDefinition()
        {
            this.ModelEditorControl.RemoveFromView(this.movePointsDrawingResult);
            this.ModelEditorControl.RemoveFromView(this.multilineDrawingResult);
            this.ModelEditorControl.RemoveFromView(this.annotationDrawingResult);
        }

        private void MySelectGridLineAnnotation(GridLineDefinitionModel gridLineDefinitionModel, Point3D? annotationCenterPoint, bool forceUpdate)
        {
            if (this.IsInExtendedSelectionMode)
            {
                return;
            }

            var lastSelectedGridLineAnnotation = this.selectedAnnotationGridLineDefinition;
            if (forceUpdate || gridLineDefinitionModel != lastSelectedGridLineAnnotation)
            {
                if (gridLineDefinitionModel != null && annotationCenterPoint.HasValue)
                {
                    this.annotationDrawingResult.Text = gridLineDefinitionModel.Label;

                    this.ModelEditorControl.AddToView(this.annotationDrawingResult);
                    this.annotationDrawingResult.Position = PointsConverter.SetZ(annotationCenterPoint.Value, 0.09);

                    this.annotationDrawingResult.SetAnnotationRadius(this.ModelEditorViewModel.AnnotationsRadius);
                }

                this.selectedAnnotationGridLineDefinition = gridLineDefinitionModel;
            }
        }

        private void MySelectGridLine(
            GridLineDefinitionModel gridLineDefinitionModel,
            SegmentData segment,
            bool useHighlightSettings)
        {
            Tuple<Point3D, Point3D> annotationConnectorPoints = null;
            Point3D? annotationCenterPoint = null;

            if (gridLineDefinitionModel != null)
            {
                annotationCenterPoint = this.ModelEditorViewModel.GetExistingGridLineAnnotationCenterPoint(gridLineDefinitionModel);
                if (annotationCenterPoint != null)
                {
                    var annotationAngle = AnnotationsHelper.GetGridLineAnnotationAngle(gridLineDefinitionModel);
                    annotationConnectorPoints = AnnotationsHelper.GetGridLineAnnotationConnectorPoints(
                        gridLineDefinitionModel,
                        PointsConverter.ToPoint2D(annotationCenterPoint.Value),
                        annotationAngle,
                        this.ModelEditorViewModel.AnnotationsRadius);
                }
            }

            if (segment != null)
            {
                var linePoints = new List<Point3D>
                {
                    PointsConverter.ToPoint3D(segment.StartPoint, 0.032),
                    PointsConverter.ToPoint3D(segment.EndPoint, 0.032)
                };

                if (annotationConnectorPoints != null)
                {
                    linePoints.AddRange(new[]
                    {
                        PointsConverter.SetZ(annotationConnectorPoints.Item1, 0.09),
                        PointsConverter.SetZ(annotationConnectorPoints.Item2, 0.09)
                    });
                }

                this.multilineDrawingResult.Positions = linePoints;

                if (useHighlightSettings)
                {
                    this.multilineDrawingResult.LineColor = this.SettingsProvider.VisualizationSelectedGridLineColor;
                    this.multilineDrawingResult.LineThickness = this.SettingsProvider.VisualizationSelectedGridLineThickness;
                }
                else
                {
                    this.multilineDrawingResult.LineColor = this.SettingsProvider.VisualizationHighlightedGridLineColor;
                    this.multilineDrawingResult.LineThickness =
                        this.SettingsProvider.VisualizationHighlightedGridLineThickness;
                }

                this.ModelEditorControl.AddToView(this.multilineDrawingResult);
            }
            else
            {
                this.ModelEditorControl.RemoveFromView(this.multilineDrawingResult);
                this.ModelEditorControl.RemoveFromView(this.annotationDrawingResult);
            }

            this.MySelectGridLineAnnotation(gridLineDefinitionModel, annotationCenterPoint, false);
        }

        private void MySelectGridLineForMove(
            GridLineDefinitionModel gridLineDefinitionModel,
            GridLineData gridLineData,
            bool useHighlightSettings)
        {
            this.MySelectGridLine(gridLineDefinitionModel, gridLineData?.LineSegment, useHighlightSettings);
        }

        protected void Dispose(bool disposing)
        {
            this.moveAllCursor.Dispose();
            this.moveLeftRight.Dispose();
            this.moveTopBottom.Dispose();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
