/*
 * Implements an interactive editor tool that draws a polygon slab one vertex at a time and adds it
 * to the model when the outline is closed. Mouse clicks, right clicks and committed dynamic-input
 * coordinates all funnel into HandleInputPoint, which moves the tool from SelectStartPoint to
 * SelectEndPoint and collects vertices in polygonPoints. Each candidate edge is checked by
 * WillNewShapeBeValid against the polyline drawn so far. Clicking the start point again with at
 * least three vertices builds a ShapeModel under an undo action, refreshes snapping, geometry and
 * rendering, and resets the tool for the next slab. The slab definition and shape type used come
 * from the message bus selection event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using devDept.Eyeshot;
using devDept.Geometry;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using IPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using DataPoint3D = MeldaZa.CoreAssets.Infrastructure.Data.Point3D;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;

namespace MeldaZa.Products.Mats.Editor.Slabs.Tools
{
    internal sealed class AddPolygonSlabTool : BaseAddTool, IMatsEditorTool, IAddPolygonSlabTool
    {
        /// <summary>
        /// Vertices placed so far, in drawing order; the first entry is always the start point once
        /// drawing begins.
        /// </summary>
        private readonly List<Point3D> polygonPoints = new List<Point3D>();
        private Point3D selectedStartPoint;
        /// <summary>
        /// Typed dynamic-input position; when set it replaces the mouse position in the overlay,
        /// and any mouse move clears it.
        /// </summary>
        private Point3D insertionPoint;
        /// <summary>
        /// Set only by SlabSelectionChanged, so it stays null until that event fires, and is passed
        /// as is to the slab creation call.
        /// </summary>
        private SlabDefinitionModel currentSlab;
        private ShapeType currentSlabType;

        private ToolState state;
        /// <summary>
        /// Captured at key-down so that key-up acts on the state the tool was in when Escape was
        /// pressed.
        /// </summary>
        private bool canSwitchToSelect;

        public AddPolygonSlabTool(IToolServices services)
            : base(services)
        {
            Services.MessageBus.SlabSelectionChanged += MessageBus_SlabSelectionChanged;
        }

        public override void Cancel()
        {
            base.Cancel();

            ResetToolState();
            insertionPoint = null;
            selectedStartPoint = null;
            SetupDynamicInputRegular(Strings.StringSpecifyStartPoint);
            Services.SnappingCache.TemporaryPoints.Clear();
        }

        public override void OnActivated()
        {
            base.OnActivated();

            SetupDynamicInputRegular(Strings.StringSpecifyStartPoint);
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();

            ResetToolState();
            selectedStartPoint = null;
            insertionPoint = null;

            Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            DeactivateDynamicInput();
            Editor.Invalidate();
        }

        public override void HandleKeyDown(KeyEventArgs args)
        {
            base.HandleKeyDown(args);

            // Escape switches to selection mode only when no polygon is being drawn; during
            // drawing, the flag is false.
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

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            if (!CanHandleUserInput())
            {
                return false;
            }

            // The first point is accepted without validation because there is no edge yet to test.
            if (state == ToolState.SelectStartPoint)
            {
                HandleStartPoint(point);
                return true;
            }

            // Closing needs at least three vertices; with fewer, a click on the start point
            // matches neither branch and returns false.
            if (state == ToolState.SelectEndPoint && polygonPoints.Count >= 3 && IsStartPoint(point))
            {
                return HandleAddingSlabToTheModel(point);
            }

            if (state == ToolState.SelectEndPoint && !IsStartPoint(point))
            {
                // The candidate edge runs from the last vertex to the clicked point, which is also
                // the point checked for duplicates.
                if (WillNewShapeBeValid(polygonPoints.Last(), point, point))
                {
                    HandleAddingValidPoint(point);
                    return true;
                }

                return false;
            }

            return false;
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
            HandleInputPointChange();
        }

        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
            base.HandleDynamicInputCoordinateValidation(args);

            // The check runs once the Y value is entered; FinalPoint is added to the last vertex,
            // so it is read as an offset from that vertex.
            if (state == ToolState.SelectEndPoint
                && args.FinalPoint != null
                && args.CoordinateType == DynamicInputCoordinateType.CoordinateY)
            {
                Point3D lastPoint = polygonPoints.Last();
                Point3D newPoint = lastPoint + args.FinalPoint;

                if (polygonPoints.Count >= 3 && IsStartPoint(newPoint))
                {
                    return;
                }

                if (WillNewShapeBeValid(lastPoint, newPoint, newPoint))
                {
                    return;
                }

                args.ErrorMessage = Strings.StringInvalidGeometry;
            }
        }

        public override void HandleMouseDown(MouseButtonEventArgs args,
            Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (args.ChangedButton == MouseButton.Left)
            {
                planePosition = PerformSnap(SnapItemType.All, planePosition);
                HandleInputPoint(planePosition);
            }
            else if (args.ChangedButton == MouseButton.Right && selectedStartPoint != null)
            {
                args.Handled = true;

                // A right click with fewer than three vertices cannot close a polygon, so it
                // discards the drawing instead.
                if (polygonPoints.Count < 3)
                {
                    Cancel();
                    return;
                }

                // Closing is done by feeding the stored start point through the normal input path,
                // so it gets the same validation as a click on it.
                HandleInputPoint(selectedStartPoint);
            }
        }

        public override void HandleMouseMove(MouseEventArgs args,
            Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            // Mouse movement drops any typed position, so the preview edge follows the cursor
            // again.
            insertionPoint = null;
            Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (!CanHandleUserInput(false))
            {
                return;
            }

            PerformSnap(SnapItemType.All, planePosition);
            HandleInputPointChange();
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            args.SnappedPoint = PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data,
            Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (planePosition != null
                && CanHandleUserInput(false)
                && !Editor.IsCameraSetSideways())
            {
                planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);

                Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

                if (state == ToolState.SelectEndPoint)
                {
                    MatsSlabsHelper.DrawPolygonBorderWhileDrawing(polygonPoints, EditorContext);
                    // The preview edge ends at the typed position if there is one, otherwise at
                    // the snapped cursor.
                    DrawMoveIndicator(polygonPoints.Last(), insertionPoint ?? planePosition);
                }

                if (insertionPoint != null && state == ToolState.SelectStartPoint)
                {
                    DrawInsertionPoint(insertionPoint);
                }
            }
        }

        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            // Marks the click handled only while a polygon is in progress, so the tool keeps the
            // event in that state.
            args.Handled = state == ToolState.SelectEndPoint;
            return base.TryCancel(args);
        }

        private void MessageBus_SlabSelectionChanged(object sender, SlabSelectionChangedEventArgs e)
        {
            currentSlab = e.Slab;
            currentSlabType = e.SlabType;
        }

        private void ResetToolState()
        {
            state = ToolState.SelectStartPoint;
            polygonPoints.Clear();
            // Temporary snap points mirror polygonPoints and must be cleared with it, or later
            // snaps would hit vertices of a discarded outline.
            Services.SnappingCache.TemporaryPoints.Clear();
            ActiveViewport.Renderer.Invalidate();
        }

        private void HandleStartPoint(Point3D point)
        {
            state = ToolState.SelectEndPoint;
            selectedStartPoint = point;

            HandleAddingValidPoint(point);
            base.HandleInputPoint(point);

            SetupDynamicInputRelative(Strings.StringSpecifyNextPoint);
            Editor.DynamicInput.HandleEditorMousePositionChanged(point);
        }

        private void HandleAddingValidPoint(Point3D point)
        {
            polygonPoints.Add(point);
            // Each accepted vertex becomes a temporary snap target, which lets the user snap back
            // onto it, for example when closing on the start point.
            Services.SnappingCache.TemporaryPoints.Add(point);
            Services.SnappingCache.InvalidateTemporaryPoints();

            LastInputPoint = point;

            SetupDynamicInputRelative(Strings.StringSpecifyNextPoint);
            Editor.DynamicInput.HandleEditorMousePositionChanged(point);
        }

        private bool IsStartPoint(Point3D point)
        {
            // Only X and Y are compared; Z is ignored. A click at (5, 3.00000001) matches a start
            // of (5, 3) because the difference is 1e-8 < 1e-7.
            return Math.Abs(point.X - selectedStartPoint.X) < 1e-7
                   && Math.Abs(point.Y - selectedStartPoint.Y) < 1e-7;
        }

        private bool WillNewShapeBeValid(Point3D startPoint, Point3D endPoint, Point3D newPoint)
        {
            // A vertex already in the list is rejected before any geometry test, which prevents
            // duplicate vertices.
            if (newPoint != null && polygonPoints.Contains(newPoint))
            {
                return false;
            }

            IList<IPoint> points2D = polygonPoints.Select(p => MatsModelHelper.Convert(p)).ToList();
            IPoint firstPoint = MatsModelHelper.Convert(startPoint);
            IPoint secondPoint = MatsModelHelper.Convert(endPoint);

            // The candidate edge is intersected with the open polyline drawn so far, in 2D; no
            // hits means it crosses nothing and is valid.
            IList<IPoint> intersectionPoints =
                SegmentGeometry.IntersectWithPolyline(points2D,
                    firstPoint, secondPoint);

            if (intersectionPoints != null && intersectionPoints.Any())
            {
                // The candidate point must neither lie on an existing edge nor give an edge that
                // overlaps one; when newPoint is null, this check passes.
                if (!MyCheckIfNewPointIsCollinearWithExistingSegments(newPoint, points2D))
                {
                    return false;
                }

                // More than two contacts means the edge crosses the outline somewhere other than
                // its own ends.
                if (intersectionPoints.Count > 2)
                {
                    return false;
                }

                // For the closing edge of a three-vertex outline, the DoesLieOnSegment test on the
                // three points rejects it, so a degenerate triangle cannot be added.
                if (newPoint == null && points2D.Count == 3
                    && SegmentGeometry.DoesLieOnSegment(points2D[0], points2D[1], points2D[2]))
                {
                    return false;
                }

                bool result;

                // clicking directly on a point should be acceptable in some cases, e.g. when closing a polyline
                if ((result = intersectionPoints.All(p => PointsConverter.AreEqual(p, MatsModelHelper.Convert(startPoint))
                                                          || PointsConverter.AreEqual(p, MatsModelHelper.Convert(endPoint))))
                    && intersectionPoints.Count == 2)
                {
                    // With exactly two contacts, both at the edge's ends, one must be the polygon
                    // start. For example, a closing edge from the last vertex L to start S that
                    // touches only L and S is accepted.
                    result = intersectionPoints.Any(p => PointsConverter.AreEqual(p, MatsModelHelper.Convert(selectedStartPoint)));
                }

                return result;
            }

            return true;
        }

        private bool HandleAddingSlabToTheModel(Point3D point)
        {
            ShapeModel shape;

            // The clicked point is appended only if valid; a rejected point still lets the outline
            // close from the current last vertex.
            if (WillNewShapeBeValid(polygonPoints.Last(), point, point))
            {
                HandleAddingValidPoint(point);
            }

            // The closing edge from the last vertex back to the start is passed with a null
            // newPoint, which skips the duplicate and point-on-edge checks that the start point
            // would otherwise fail.
            if (WillNewShapeBeValid(polygonPoints.Last(), selectedStartPoint, null)
                && MatsModelHelper.ValidatePolygon(polygonPoints))
            {
                IEnumerable<DataPoint3D> points3d =
                    polygonPoints.Select(MatsSlabsHelper.Convert);

                shape = new ShapeModel(new PolygonData(points3d));

                // The slab is added inside an undo action, so the whole addition can be undone as
                // one step.
                UndoAction.Run(UndoManager,
                    () => MatsSlabsHelper.AddNewSlabToEditor(
                        EditorContext.ProjectContext.Model,
                        shape,
                        currentSlab,
                        currentSlabType));

                // The snapping cache and geometry are refreshed after the add, so the new slab's
                // edges can be snapped to and drawn right away.
                EditorContext.SnappingCache.UpdateSnappingCache(Project);
                EditorContext.ModelContext.Geometry.Update(shape);

                selectedStartPoint = null;

                ResetToolState();

                SetupDynamicInputRegular(Strings.StringSpecifyStartPoint);
                // Setting the input to the closing point keeps the dynamic input at the last click
                // for the next slab.
                Editor.DynamicInput.SetInputValue(point);

                Renderer.RedrawNodesAndAssignments();
                Renderer.RedrawSlabsAndDependencies();

                MatsModelHelper.PostModelChangeAction(Project.Model, Services.Renderer);

                return true;
            }

            // On failure, the vertices and SelectEndPoint state are kept, so the user can go on
            // drawing or right-click again.
            return false;
        }

        private void HandleInputPointChange()
        {
            // With dynamic input off, nothing else triggers a viewport redraw on move, so the
            // current viewport is invalidated here.
            if (!EditorContext.Settings.DynamicInput.Enabled)
            {
                Viewports.InvalidateCurrent();
            }
        }

        private static bool MyCheckIfNewPointIsCollinearWithExistingSegments(Point3D newPoint,
            IList<IPoint> points2D)
        {
            // Returns false, meaning the point is rejected, when the new point touches or overlaps
            // any existing edge; a null point always returns true.
            if (newPoint != null)
            {
                IPoint newPoint2D = MatsModelHelper.Convert(newPoint);
                IEnumerable<SegmentData> segments = SegmentGeometry.CreateSegments(points2D);

                foreach (SegmentData segment in segments)
                {
                    if (SegmentGeometry.DoesLieOnSegment(segment, newPoint2D))
                    {
                        return false;
                    }

                    if (SegmentGeometry.AreOverlapping(segment,
                        new SegmentData(points2D.Last(), new IPoint(newPoint.X, newPoint.Y)),
                        true))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return true;
            }

            return true;
        }

        private enum ToolState
        {
            SelectStartPoint,
            SelectEndPoint
        }
    }
}
