/*
 * Lets the user place a circular slab by picking the two ends of a diameter, with the mouse or
 * with coordinates typed into the dynamic input. A two-value state moves from waiting for the
 * start point to waiting for the end point. The first accepted point is stored and the prompt
 * switches to relative input. The second point builds the circle, adds it to the model as one
 * undoable step and returns the tool to its first state. Mouse, keyboard and dynamic-input
 * handlers all lead into HandleInputPoint or HandleAddingSlabToTheModel, while HandleDrawOverlay
 * previews the circle from the stored start to the cursor or typed point; the slab definition and
 * type come from the message bus selection event.
 */
namespace MeldaZa.Products.Mats.Editor.Slabs.Tools
{
    using devDept.Geometry;
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Localizer;
    using MeldaZa.Products.Mats.Core.Application.Misc;
    using MeldaZa.Products.Mats.Editor.API;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using MeldaZa.Products.Mats.Editor.Core.Tools;
    using MeldaZa.Products.Mats.Model;
    using MeldaZa.Products.Mats.Model.Entities;
    using MeldaZa.Products.Mats.Model.Entities.Others;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Input;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// Provides functionality for adding mats slab circle from diameter (two points) into the mats model.
    /// </summary>
    /// <seealso cref="MeldaZa.Products.Mats.Editor.Core.Tools.BaseAddTool" />
    /// <seealso cref="MeldaZa.Products.Mats.Editor.API.IMatsEditorTool" />
    /// <seealso cref="MeldaZa.Products.Mats.Editor.API.Tools.IAddCircleToolCore" />
    /// <seealso cref="MeldaZa.Products.Mats.Editor.API.IChildMatsEditorTool" />
    internal class AddSlabCircleByDiameterTool : BaseAddTool, IMatsEditorTool, IAddSlabCircleDiameterTool, IAddCircleToolCore, IChildMatsEditorTool
    {
        /// <summary>
        /// Provides additional state of the tool.
        /// </summary>
        private enum ToolState
        {
            SelectStartPoint,
            SelectEndPoint
        }

        /// <summary>
        /// First diameter end. It is read only while the state is SelectEndPoint, is cleared by
        /// OnDeactivated and is left in place by Cancel.
        /// </summary>
        private Point3D selectedStartPoint;
        /// <summary>
        /// Point typed into the dynamic input. When set it replaces the mouse position in the
        /// preview; every mouse move clears it so the cursor takes over again.
        /// </summary>
        private Point3D insertionPoint;

        /// <summary>
        /// Slab definition and shape type given to each new slab. Only
        /// MessageBus_SlabSelectionChanged sets them, so they keep their default values until that
        /// event has fired.
        /// </summary>
        private SlabDefinitionModel currentSlab;
        private ShapeType currentSlabType;

        private ToolState state;
        private bool isEnabled;
        /// <summary>
        /// Captured at Escape key down and read at key up to decide whether to leave for selection
        /// mode.
        /// </summary>
        private bool canSwitchToSelect;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSlabCircleByDiameterTool"/> class.
        /// </summary>
        /// <param name="services">The tool services.</param>
        public AddSlabCircleByDiameterTool(IToolServices services)
            : base(services)
        {
            // Keeps currentSlab and currentSlabType in step with the slab chosen elsewhere in the
            // editor.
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
                // Acts only on a real change, so assigning the current value again neither
                // re-prompts nor cancels. Disabling goes through Cancel, which also resets the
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
        public override string ToString() => "By diameter";

        /// <summary>
        /// Drops an in-progress circle and clears the typed point. selectedStartPoint is kept, but
        /// it is read only in the end-point state and is overwritten when the next start point is
        /// taken.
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
            // Unlike Cancel, this also clears the stored start point, stops the dynamic input
            // following typed points and turns dynamic input off.
            base.OnDeactivated();

            this.state = ToolState.SelectStartPoint;
            this.selectedStartPoint = null;
            this.insertionPoint = null;

            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            this.DeactivateDynamicInput();

            this.Editor.Invalidate();
        }

        /// <inheritdoc />
        public override void HandleKeyDown(KeyEventArgs args)
        {
            base.HandleKeyDown(args);
            // The flag reflects the state at key down. An Escape pressed while a circle is in
            // progress therefore does not switch to selection mode on release, even if the state
            // has been reset by then.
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
            // When input is not allowed the point is ignored and false is returned;
            // HandleDynamicInputCoordinateCommited passes that result on as args.Handled.
            if (!this.CanHandleUserInput(true))
            {
                return false;
            }

            if (this.state == ToolState.SelectStartPoint)
            {
                this.selectedStartPoint = point;

                this.state = ToolState.SelectEndPoint;

                base.HandleInputPoint(point, isPreciseInput);

                // From here typed values are offsets from the start point, which
                // HandleDynamicInputCoordinateValidation relies on when it adds FinalPoint to
                // selectedStartPoint.
                this.SetupDynamicInputRelative(Strings.StringSpecifySecondPoint, true, false, true);
                this.Editor.DynamicInput.HandleEditorMousePositionChanged(point);

                return true;
            }
            else
            {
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

            if (this.state == ToolState.SelectEndPoint && args.FinalPoint != null)
            {
                // FinalPoint is a relative offset. For example, start (1,1) with offset (0,0)
                // gives end (1,1), which equals the start and would make a zero-radius circle, so
                // it is rejected. Offset (4,0) gives (5,1) and passes.
                Point3D endPoint = selectedStartPoint + args.FinalPoint;
                if (endPoint == this.selectedStartPoint)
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
                // The point is snapped before use. In the end-point state, a click that
                // HasUserMovedMouse does not count as moved away from the start is ignored rather
                // than giving a zero-size circle.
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
                // false in the start-point state. Releasing the first click in place does nothing,
                // while releasing after dragging away from the start finishes the circle, so both
                // click-click and click-drag placement work.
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

            // The snapped point is not used here; HandleDrawOverlay snaps the position again
            // through PerformSnapOverlay when it draws.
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

            if (this.state == ToolState.SelectEndPoint)
            {
                var endPoint = this.insertionPoint ?? planePosition;
                GetCircle(selectedStartPoint, endPoint, out var center, out var radius);
                // The preview uses Settings.NumberOfPointInCircleRendering, whereas the stored
                // slab uses ModelInfo.NumberOfSegmentsInCircle, so the preview and the stored
                // polygon can have different vertex counts.
                Point3D[] points = EyeshotHelper.ConstructRegularPolygon(center, radius, Settings.NumberOfPointInCircleRendering, 0, true).ToArray();
                MatsSlabsHelper.DrawSlab(points, this.EditorContext, ObjectDrawContext.Adding, currentSlabType);
                DrawMoveIndicator(selectedStartPoint, this.insertionPoint ?? planePosition);
            }

            // Before the first point is taken, only a marker at the typed point is shown.
            if (insertionPoint != null && this.state == ToolState.SelectStartPoint)
            {
                DrawInsertionPoint(this.insertionPoint);
            }
        }

        /// <summary>
        /// The circle the two picked points give. The two points are ends of a diameter: points
        /// (0,0) and (4,0) give radius 2 and centre (2,0).
        /// </summary>
        protected virtual void GetCircle(Point3D startPoint, Point3D endPoint, out Point3D center, out double radius)
        {
            // Both the overlay preview and HandleAddingSlabToTheModel call this method, so an
            // override changes the previewed circle and the stored circle alike.
            radius = System.Math.Abs(startPoint.DistanceTo(endPoint)) / 2;
            center = startPoint + ((endPoint - startPoint) / 2);
        }

        /// <inheritdoc />
        protected override bool TryCancel(MouseButtonEventArgs args)
        {
            // The click counts as handled while a circle is in progress; base.TryCancel then
            // decides whether it cancels.
            args.Handled = (this.state == ToolState.SelectEndPoint);
            return base.TryCancel(args);
        }

        private void MessageBus_SlabSelectionChanged(object sender, SlabSelectionChangedEventArgs e)
        {
            this.currentSlab = e.Slab;
            this.currentSlabType = e.SlabType;
        }

        private bool HandleAddingSlabToTheModel(Point3D point)
        {
            if (this.state == ToolState.SelectEndPoint)
            {
                GetCircle(selectedStartPoint, point, out var center, out var radius);
                Point3D[] points = EyeshotHelper.ConstructRegularPolygon(center, radius, Project.Model.ModelInfo.NumberOfSegmentsInCircle, 0, true).ToArray();
                var convertedPoints = points.Select(MatsSlabsHelper.Convert).ToList();

                // The shape keeps the polygon outline together with the exact centre and radius.
                var shape = new ShapeModel(new CoreAssets.Geometry.Data.PolygonData(convertedPoints), MatsSlabsHelper.ConvertToIPoint(center), radius);

                // Adding the slab runs through the undo manager so it can be undone as one step.
                UndoAction.Run(this.UndoManager, () => MatsSlabsHelper.AddNewSlabToEditor(this.EditorContext.ProjectContext.Model, shape, this.currentSlab, this.currentSlabType));

                // The snapping cache is refreshed after the add so that later snaps include the
                // new slab.
                this.EditorContext.SnappingCache.UpdateSnappingCache(this.Project);
                this.EditorContext.ModelContext.Geometry.Update(shape);

                // The tool returns to waiting for a start point, ready for the next circle.
                this.state = ToolState.SelectStartPoint;
                this.SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);

                this.Renderer.RedrawNodesAndAssignments();
                this.Renderer.RedrawSlabsAndDependencies();
                MatsModelHelper.PostModelChangeAction(this.Project.Model, this.Services.Renderer);

                return true;
            }

            // Returning false in the start-point state is what makes releasing the first click a
            // no-op.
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
            // Compares against the start point, with the snapping distance passed as the
            // tolerance.
            return HasUserMovedMouseOnXYPlane(selectedStartPoint, point, this.EditorContext.Snapping.GetDistance());
        }
    }
}
