/*
 * Lets the user place a circular slab through three picked points, with the mouse or with
 * coordinates typed into the dynamic input. A three-value state moves from the start point, to the
 * second point, to the last point. Each of the first two accepted points is stored and the prompt
 * switches to relative input. The last point is passed with the two stored ones to CreateCircle,
 * which works in X and Y only. If a circle results, it is turned into a polygon and added to the
 * model as one undoable step, and the tool resets; if not, nothing is added and the tool keeps
 * waiting for the last point. HandleDrawOverlay previews the same circle, and the slab definition
 * and type come from the message bus selection event.
 */
namespace MeldaZa.Products.Mats.Editor.Slabs.Tools
{
    using MeldaZa.CoreAssets.Localizer;
    using devDept.Geometry;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.Geometry.Helpers;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using System;
    using System.Linq;
    using System.Windows.Input;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Provides functionality for adding mats slab circle from three points into the mats model.
    /// </summary>
    /// <seealso cref="MeldaZa.Products.Mats.Editor.Core.Tools.BaseAddTool" />
    /// <seealso cref="MeldaZa.Products.Mats.Editor.API.IMatsEditorTool" />
    /// <seealso cref="MeldaZa.Products.Mats.Editor.API.Tools.IAddCircleToolCore" />
    /// <seealso cref="MeldaZa.Products.Mats.Editor.API.IChildMatsEditorTool" />
    internal sealed class AddSlabCircleByThreePointsTool : BaseAddTool, IMatsEditorTool, IAddCircleToolCore, IChildMatsEditorTool, IAddSlabCircleByThreePointsTool
    {
        /// <summary>
        /// Provides additional state of the tool.
        /// </summary>
        private enum ToolState
        {
            SelectStartPoint,
            SelectSecondPoint,
            SelectEndPoint
        }

        /// <summary>
        /// First and second picked points. Both are read only after their own state has passed, are
        /// cleared by OnDeactivated and are left in place by Cancel.
        /// </summary>
        private Point3D selectedStartPoint;
        private Point3D selectedSecondPoint;
        /// <summary>
        /// Point typed into the dynamic input. When set it replaces the mouse position in the
        /// preview; every mouse move clears it.
        /// </summary>
        private Point3D insertionPoint;

        /// <summary>
        /// Set only by MessageBus_SlabSelectionChanged, so these hold their defaults until that
        /// event has fired.
        /// </summary>
        private SlabDefinitionModel currentSlab;
        private ShapeType currentSlabType;

        private ToolState state;
        private bool isEnabled;
        /// <summary>
        /// Captured at Escape key down and read at key up.
        /// </summary>
        private bool canSwitchToSelect;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSlabCircleByThreePointsTool"/> class.
        /// </summary>
        /// <param name="services">The tool services.</param>
        public AddSlabCircleByThreePointsTool(IToolServices services)
            : base(services)
        {
            Services.MessageBus.SlabSelectionChanged += MessageBus_SlabSelectionChanged;
        }

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            set
            {
                // Acts only on a real change. Disabling goes through Cancel, which also resets the
                // state.
                if (this.isEnabled != value)
                {
                    this.isEnabled = value;

                    if (value)
                    {
                        SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);
                    }
                    else
                    {
                        this.Cancel();
                    }
                }
            }
        }

        public ToolWrapper Wrapper { get; set; }

        public ISlabsEditorScopeToolbarManager Toolbar { get; set; }

        /// <summary>
        /// The name shown in the circle tools' list.
        /// </summary>
        public override string ToString() => "By three points";

        /// <summary>
        /// Returns to the first state and clears the typed point. The stored points are kept but
        /// are overwritten before they are read again.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();

            this.state = ToolState.SelectStartPoint;
            this.insertionPoint = null;
            this.SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);

            this.Editor.Invalidate();
        }

        /// <inheritdoc />
        public override void OnDeactivated()
        {
            // Unlike Cancel, this also clears both stored points and turns dynamic input off.
            base.OnDeactivated();

            this.state = ToolState.SelectStartPoint;
            this.selectedStartPoint = null;
            this.selectedSecondPoint = null;
            this.insertionPoint = null;

            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            this.DeactivateDynamicInput();

            this.Editor.Invalidate();
        }

        /// <inheritdoc />
        public override void HandleKeyDown(KeyEventArgs args)
        {
            base.HandleKeyDown(args);
            // The flag reflects the state at key down, so Escape leaves for selection mode on
            // release only if it was pressed before any point had been picked.
            this.canSwitchToSelect = args.Key == Key.Escape && this.state == ToolState.SelectStartPoint;
        }

        /// <inheritdoc />
        public override void HandleKeyUp(KeyEventArgs args)
        {
            base.HandleKeyUp(args);
            if (args.Key == Key.Escape && this.canSwitchToSelect == true)
            {
                Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        /// <inheritdoc />
        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            // When input is not allowed the point is ignored and false is returned, which becomes
            // args.Handled for typed coordinates.
            if (!this.CanHandleUserInput(true))
            {
                return false;
            }

            if (this.state == ToolState.SelectStartPoint)
            {
                this.selectedStartPoint = point;

                this.state = ToolState.SelectSecondPoint;

                base.HandleInputPoint(point, isPreciseInput);

                // Typed values become offsets from the point just taken, and feeding that point to
                // the dynamic input gives it the base to measure from.
                this.SetupDynamicInputRelative(Strings.StringSpecifySecondPoint, true, false, true);
                this.Editor.DynamicInput.HandleEditorMousePositionChanged(point);

                return true;
            }
            else if (this.state == ToolState.SelectSecondPoint)
            {
                this.selectedSecondPoint = point;

                this.state = ToolState.SelectEndPoint;

                base.HandleInputPoint(point, isPreciseInput);

                this.SetupDynamicInputRelative(Strings.StringSpecifyLastPoint, true, false, true);
                this.Editor.DynamicInput.HandleEditorMousePositionChanged(point);

                return true;
            }
            else
            {
                // The last point finishes the circle, or returns false if the three points give
                // none.
                return this.HandleAddingSlabToTheModel(point);
            }
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);

            args.Handled = this.HandleInputPoint(args.Point, isPreciseInput: true);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            // A typed coordinate takes over from the mouse until the next mouse move clears
            // insertionPoint again.
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = true;

            base.HandleDynamicInputCoordinateChange(args);

            this.insertionPoint = args.Point;

            this.Editor.Invalidate();
            this.HandleInputPointChange();
        }

        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
            base.HandleDynamicInputCoordinateValidation(args);

            // The typed offset is added to the last input point, or to the origin when there is
            // none. For example, last point (2,0) with FinalPoint (3,4) gives (5,4).
            var lastPoint = this.Editor.DynamicInput.Config.LastInputPoint ?? new Point3D();
            var mousePosition = lastPoint + (args.FinalPoint ?? new Point3D());

            if (this.state == ToolState.SelectSecondPoint)
            {
                // A second point on top of the first is rejected.
                if (this.selectedStartPoint == mousePosition)
                {
                    args.ErrorMessage = Strings.StringInvalidGeometry;
                    return;
                }
            }

            if (this.state == ToolState.SelectEndPoint)
            {
                // A last point equal to either stored point is rejected before any circle is
                // attempted.
                if (this.selectedStartPoint == mousePosition || this.selectedSecondPoint == mousePosition)
                {
                    args.ErrorMessage = Strings.StringInvalidGeometry;
                    return;
                }
            }

            if (this.state == ToolState.SelectEndPoint && args.FinalPoint != null)
            {
                // Only X and Y of the candidate are used. If CircleHelper.CircleFromThreePoints
                // returns no circle for the three points, the value is rejected.
                var circle = this.CreateCircle(new Point3D(mousePosition.X, mousePosition.Y));

                if (circle == null)
                {
                    args.ErrorMessage = Strings.StringInvalidGeometry;
                }
            }
        }

        /// <inheritdoc />
        public override void HandleMouseDown(MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            if (this.TryCancel(args))
            {
                return;
            }

            // Handle left mouse clicks
            if (args.ChangedButton == MouseButton.Left)
            {
                // The point is snapped before use. In the last-point state, a click that
                // HasUserMovedMouse does not count as moved away from the second point is ignored.
                planePosition = this.PerformSnap(SnapItemType.All, planePosition);
                if (this.state == ToolState.SelectEndPoint && !this.HasUserMovedMouse(planePosition))
                {
                    return;
                }

                this.HandleInputPoint(planePosition);
            }
        }

        /// <inheritdoc />
        public override void HandleMouseUp(MouseButtonEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            if (!this.CanHandleUserInput(true))
            {
                return;
            }

            // Handle left mouse clicks
            if (args.ChangedButton == MouseButton.Left)
            {
                planePosition = this.PerformSnap(SnapItemType.All, planePosition);

                if (this.state == ToolState.SelectEndPoint && !this.HasUserMovedMouse(planePosition))
                {
                    return;
                }

                // Mouse up can only finish a circle, because HandleAddingSlabToTheModel returns
                // false unless the state is SelectEndPoint. Releasing the first or second click
                // therefore does nothing. Releasing after dragging away from the second point acts
                // as the third pick.
                this.HandleAddingSlabToTheModel(planePosition);
            }
        }

        /// <inheritdoc />
        public override void HandleMouseMove(MouseEventArgs args, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);
            // Mouse movement hands control back from typed coordinates to the cursor.
            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (!this.CanHandleUserInput(false))
            {
                return;
            }

            // The snapped point is not used here; HandleDrawOverlay snaps the position again when
            // it draws.
            this.PerformSnap(SnapItemType.All, planePosition);

            this.HandleInputPointChange();
        }

        /// <inheritdoc />
        public override void HandleDynamicInputCoordinateSnapRequested(CoreAssets.GUI.DesktopControls.Editor.Core.DynamicInputCoordinateSnapEventArgs args)
        {
            // Snapping runs before the base handler so the base sees the snapped point.
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        /// <inheritdoc />
        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, System.Drawing.Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            // Nothing is previewed without a plane position, while input is not allowed, or while
            // the camera looks sideways.
            if (planePosition == null || this.CanHandleUserInput(false) == false || this.Editor.IsCameraSetSideways())
            {
                return;
            }

            planePosition = this.PerformSnapOverlay(SnapItemType.All, planePosition);
            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            // While the second point is pending, only a line from the first point to the cursor is
            // shown.
            if (this.state == ToolState.SelectSecondPoint)
            {
                DrawMoveIndicator(this.selectedStartPoint, this.insertionPoint ?? planePosition);
            }

            if (this.state == ToolState.SelectEndPoint)
            {
                var endPoint = this.insertionPoint ?? planePosition;
                var curcle = this.CreateCircle(endPoint);

                // When the current three points give no circle, only the markers are drawn, not
                // the circle. The preview uses Settings.NumberOfPointInCircleRendering vertices,
                // while the stored slab uses ModelInfo.NumberOfSegmentsInCircle.
                if (curcle != null)
                {
                    Point3D[] points = EyeshotHelper.ConstructRegularPolygon(new Point3D(curcle.Center.X, curcle.Center.Y), curcle.Radius, Settings.NumberOfPointInCircleRendering, 0, true).ToArray();

                    MatsSlabsHelper.DrawSlab(points, this.EditorContext, ObjectDrawContext.Adding, currentSlabType);
                }

                DrawInsertionPoint(this.selectedStartPoint);
                DrawMoveIndicator(this.selectedSecondPoint, this.insertionPoint ?? planePosition);
            }

            // Before the first point is taken, only a marker at the typed point is shown.
            if (insertionPoint != null && this.state == ToolState.SelectStartPoint)
            {
                DrawInsertionPoint(this.insertionPoint);
            }
        }

        /// <inheritdoc />
        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            // The click counts as handled once any point has been picked; base.TryCancel then
            // decides whether it cancels.
            args.Handled = (this.state == ToolState.SelectEndPoint) || (this.state == ToolState.SelectSecondPoint);
            return base.TryCancel(args);
        }

        private void MessageBus_SlabSelectionChanged(object sender, SlabSelectionChangedEventArgs e)
        {
            this.currentSlab = e.Slab;
            this.currentSlabType = e.SlabType;
        }

        private CoreAssets.Geometry.Data.CircleData CreateCircle(Point3D point)
        {
            // Z is dropped from all three points, so the circle is found in the XY plane. A null
            // result means the helper found no circle for these points, and callers treat that as
            // invalid geometry.
            var p1 = new Point(selectedStartPoint.X, selectedStartPoint.Y);
            var p2 = new Point(selectedSecondPoint.X, selectedSecondPoint.Y);
            var p3 = new Point(point.X, point.Y);
            var circle = CircleHelper.CircleFromThreePoints(p1, p2, p3);

            return circle;
        }

        private bool HandleAddingSlabToTheModel(Point3D point)
        {
            if (this.state == ToolState.SelectEndPoint)
            {
                var preShape = CreateCircle(point);
                // With no circle, the state stays SelectEndPoint, so the user can pick another
                // last point.
                if (preShape == null)
                {
                    return false;
                }

                Point3D[] points = EyeshotHelper.ConstructRegularPolygon(new Point3D(preShape.Center.X, preShape.Center.Y), preShape.Radius, Project.Model.ModelInfo.NumberOfSegmentsInCircle, 0, true).ToArray();
                var convertedPoints = points.Select(MatsSlabsHelper.Convert).ToList();

                // The shape keeps the polygon outline together with the helper's exact centre and
                // radius.
                var shape = new ShapeModel(new CoreAssets.Geometry.Data.PolygonData(convertedPoints), preShape.Center, preShape.Radius);

                // Adding the slab runs through the undo manager so it can be undone as one step.
                UndoAction.Run(this.UndoManager, () => MatsSlabsHelper.AddNewSlabToEditor(this.EditorContext.ProjectContext.Model, shape, this.currentSlab, this.currentSlabType));

                // The snapping cache is refreshed after the add so that later snaps include the
                // new slab.
                this.EditorContext.SnappingCache.UpdateSnappingCache(this.Project);
                this.EditorContext.ModelContext.Geometry.Update(shape);

                // The tool returns to waiting for a first point, ready for the next circle.
                this.state = ToolState.SelectStartPoint;
                this.SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);

                this.Renderer.RedrawNodesAndAssignments();
                this.Renderer.RedrawSlabsAndDependencies();
                MatsModelHelper.PostModelChangeAction(this.Project.Model, this.Services.Renderer);

                return true;
            }

            // Returning false outside the last-point state is what makes releasing the earlier
            // clicks a no-op.
            return false;
        }

        private void HandleInputPointChange()
        {
            // Forcing render only in this case - when dynamic input is disabled
            // We do not need to render again in other cases
            if (this.EditorContext.Settings.DynamicInput.Enabled == false)
            {
                this.Viewports.InvalidateCurrent();
            }
        }

        private bool HasUserMovedMouse(Point3D point)
        {
            // The distance is measured from the most recently stored point, with the snapping
            // distance as the tolerance. A missing reference point counts as moved, and in the
            // first state the result is false.
            if (this.state == ToolState.SelectSecondPoint)
            {
                return selectedStartPoint == null || HasUserMovedMouseOnXYPlane(selectedStartPoint, point, this.EditorContext.Snapping.GetDistance());
            }
            else if (this.state == ToolState.SelectEndPoint)
            {
                return selectedSecondPoint == null || HasUserMovedMouseOnXYPlane(selectedSecondPoint, point, this.EditorContext.Snapping.GetDistance());
            }

            return false;
        }
    }
}
