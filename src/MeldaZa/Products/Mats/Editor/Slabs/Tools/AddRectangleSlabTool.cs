/*
 * Interactive tool that adds a rectangular slab from two corner points, given by mouse clicks, a
 * mouse drag or typed dynamic-input coordinates. A two-value state moves from waiting for the
 * start corner to waiting for the opposite corner. The second point builds a ShapeModel, adds it
 * to the model through an undoable action, and refreshes snapping and rendering. It then returns
 * to the first state so another slab can be drawn at once. While the end corner is pending, the
 * overlay draws a live preview, Ctrl squares the rectangle, and the slab definition and type come
 * from the last slab-selection message.
 */
namespace MeldaZa.Products.Mats.Editor.Slabs.Tools
{
    using System;
    using System.Drawing;
    using System.Linq;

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

    using Point3D = devDept.Geometry.Point3D;
using Point = System.Drawing.Point;

    internal sealed class AddRectangleSlabTool : BaseAddTool, IAddRectangleSlabTool
    {
        /// <summary>
        /// First corner; null until a start point is taken, and cleared again by mouse moves while
        /// no rectangle is in progress.
        /// </summary>
        private Point3D selectedStartPoint;

        /// <summary>
        /// Point last reported by dynamic input while the user types. When set, the preview uses it
        /// instead of the cursor, and each mouse move resets it to null.
        /// </summary>
        private Point3D insertionPoint;

        /// <summary>
        /// Slab definition and shape type from the latest SlabSelectionChanged message; they stay
        /// at their defaults until one arrives, and every new slab uses them.
        /// </summary>
        private SlabDefinitionModel currentSlab;

        private ShapeType currentSlabType;

        private ToolState state;

        /// <summary>
        /// Set on key down when Escape is pressed while no rectangle is in progress, and read on
        /// key up to switch to selection mode.
        /// </summary>
        private bool canSwitchToSelect;

        public AddRectangleSlabTool(IToolServices services)
            : base(services)
        {
            Services.MessageBus.SlabSelectionChanged += this.MessageBus_SlabSelectionChanged;
        }

        private enum ToolState
        {
            SelectStartPoint,

            SelectEndPoint
        }

        /// <summary>
        /// Drops the pending rectangle by going back to waiting for a start point and restoring the
        /// start-point prompt. The stored start corner itself is kept until a mouse move clears it.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();

            this.state = ToolState.SelectStartPoint;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            this.insertionPoint = null;

            this.SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);
            this.Editor.Invalidate();
        }

        public override void OnActivated()
        {
            base.OnActivated();

            // Ortho is forced off while this tool is active and released again in OnDeactivated.
            this.ForceOrthoDisabled = true;
            this.SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);
        }

        /// <summary>
        /// Resets all drawing state so a later activation starts again from the first corner.
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();

            this.ForceOrthoDisabled = false;
            this.state = ToolState.SelectStartPoint;
            this.selectedStartPoint = null;
            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            this.DeactivateDynamicInput();
            this.Editor.Invalidate();
        }

        public override void HandleKeyDown(System.Windows.Input.KeyEventArgs args)
        {
            base.HandleKeyDown(args);
            // Evaluated after the base handler runs. An Escape pressed while waiting for the end
            // corner leaves the flag false, so its release does not switch to selection mode.
            this.canSwitchToSelect = args.Key == System.Windows.Input.Key.Escape
                                      && this.state == ToolState.SelectStartPoint;
        }

        public override void HandleKeyUp(System.Windows.Input.KeyEventArgs args)
        {
            base.HandleKeyUp(args);
            if (args.Key == System.Windows.Input.Key.Escape && this.canSwitchToSelect)
            {
                Services.MessageBus.RequestEnableSelectionMode();
            }
        }

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            // Input refused by CanHandleUserInput returns false, which the dynamic-input commit
            // passes on as Handled.
            if (!this.CanHandleUserInput())
            {
                return false;
            }

            // First point: store the start corner, move to the end-corner state and switch dynamic
            // input to entering the rectangle's dimensions relative to that corner.
            if (this.state == ToolState.SelectStartPoint)
            {
                this.selectedStartPoint = point;
                this.state = ToolState.SelectEndPoint;

                base.HandleInputPoint(point, isPreciseInput);

                this.SetupDynamicInputRelativeRectangle(Strings.StringSpecifyDimensions, true, false, true);
                this.Editor.DynamicInput.HandleEditorMousePositionChanged(point);

                return true;
            }

            // Any later point completes the rectangle; HandleAddingSlabToTheModel returns false
            // unless the end-corner state is active.
            return this.HandleAddingSlabToTheModel(point);
        }

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);
            // Typed coordinates are flagged as precise input, and the event counts as handled only
            // when the point was accepted.
            args.Handled = this.HandleInputPoint(args.Point, true);
        }

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = true;

            base.HandleDynamicInputCoordinateChange(args);
            // The typed point replaces the cursor as the preview corner in HandleDrawOverlay until
            // the next mouse move clears it.
            this.insertionPoint = args.Point;
            this.Editor.Invalidate();

            this.HandleInputPointChange();
        }

        public override void HandleMouseDown(System.Windows.Input.MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);

            // Only the left button goes further, and TryCancel runs first, returning early when it
            // reports a cancel.
            if (this.TryCancel(args) || args.ChangedButton != System.Windows.Input.MouseButton.Left)
            {
                return;
            }

            // Squaring is applied only once a start corner exists. Here it runs before snapping,
            // while HandleMouseUp snaps first and squares afterwards.
            planePosition = this.IsSquareMode() && this.selectedStartPoint != null 
                                ? this.PerformSnap(SnapItemType.All, this.PerformSquareMode(planePosition))
                                : this.PerformSnap(SnapItemType.All, planePosition);

            // A press that the HasUserMovedMouse check judges as still at the start corner is
            // ignored.
            if (this.state == ToolState.SelectEndPoint && !this.HasUserMovedMouse(planePosition))
            {
                return;
            }

            // Mouse down only sets the start corner. In the end-corner state the rectangle is
            // finished on mouse up, so both a drag and a second click work.
            if (this.state != ToolState.SelectEndPoint && args.ChangedButton != System.Windows.Input.MouseButton.Middle)
            {
                this.HandleInputPoint(planePosition);
            }           
        }

        public override void HandleMouseUp(System.Windows.Input.MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseUp(args, screenPosition, planePosition);

            if (!this.CanHandleUserInput() || args.ChangedButton != System.Windows.Input.MouseButton.Left)
            {
                return;
            }
            
            planePosition = this.PerformSnap(SnapItemType.All, planePosition);

            // This keeps the release of the first click from finishing the slab at once. With the
            // cursor still at the start corner the check fails, and the tool keeps waiting for the
            // end corner.
            if (this.state == ToolState.SelectEndPoint && !this.HasUserMovedMouse(planePosition))
            {
                return;
            }

            // In the start-corner state HandleAddingSlabToTheModel returns false, so a release
            // then adds nothing.
            if (this.IsSquareMode())
            {
                this.HandleAddingSlabToTheModel(this.PerformSquareMode(planePosition));
            }
            else
            {
                this.HandleAddingSlabToTheModel(planePosition);
            }          
        }

        public override void HandleMouseMove(System.Windows.Input.MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseMove(args, screenPosition, planePosition);

            // Squaring applies only while an end corner is pending and a start corner exists.
            if (this.IsSquareMode() && this.selectedStartPoint != null && this.state == ToolState.SelectEndPoint)
            {
                planePosition = this.PerformSquareMode(planePosition);
            }

            if (this.state != ToolState.SelectEndPoint)
            {
                this.selectedStartPoint = null;
            }

            // A real mouse move takes over from typed input, so the preview follows the cursor
            // again.
            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;

            if (!this.CanHandleUserInput(false))
            {
                return;
            }
            
            this.PerformSnap(SnapItemType.All, planePosition);
            this.HandleInputPointChange();
        }

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            // The snapped point is squared after snapping when Ctrl is held, so typed coordinates
            // get the same square constraint as the mouse.
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);

            if (this.IsSquareMode())
            {
                args.SnappedPoint = this.PerformSquareMode(args.SnappedPoint);
            }

            base.HandleDynamicInputCoordinateSnapRequested(args);
        }

        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            // Nothing is drawn without a position, when input is not allowed, or when the camera
            // looks from the side.
            if (planePosition == null || !this.CanHandleUserInput(false) || this.Editor.IsCameraSetSideways())
            {
                return;
            }

            planePosition = this.IsSquareMode() 
                                ? this.PerformSquareMode(this.PerformSnapOverlay(SnapItemType.All, planePosition)) 
                                : this.PerformSnapOverlay(SnapItemType.All, planePosition);
            
            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);

            // The status bar shows the snapped cursor coordinates in both states, but the slab
            // preview and move indicator appear only while an end corner is pending.
            if (this.state != ToolState.SelectEndPoint)
            {
                return;
            }

            // The typed insertion point, if any, takes priority over the cursor as the opposite
            // corner.
            var vertices = MatsSlabsHelper.GetRectangleSlabVertices(
                this.selectedStartPoint,
                this.insertionPoint ?? planePosition,
                true);

            MatsSlabsHelper.DrawSlab(vertices, this.EditorContext, ObjectDrawContext.Adding, this.currentSlabType);
            this.DrawMoveIndicator(this.selectedStartPoint, this.insertionPoint ?? planePosition);

            if (this.insertionPoint != null && this.state == ToolState.SelectStartPoint)
            {
                this.DrawInsertionPoint(this.insertionPoint);
            }
        }

        protected override bool TryCancel(System.Windows.Input.MouseButtonEventArgs args)
        {
            // The mouse event is marked handled only while a rectangle is in progress, before the
            // base decides whether to cancel.
            args.Handled = this.state == ToolState.SelectEndPoint;
            return base.TryCancel(args);
        }

        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {   
            base.HandleDynamicInputCoordinateValidation(args);

            // Validates whichever axis is being edited; a null value skips validation and leaves
            // the message as the base set it.
            double? result = args.CoordinateType == DynamicInputCoordinateType.CoordinateX ? args.CoordinateX : args.CoordinateY;
            if (result == null)
            {
                return;
            }

            // In RelativeRectangle mode, entered after the start corner, the values are width and
            // height and are checked as slab dimensions. Otherwise they are absolute coordinates
            // checked as positions.
            if (this.Editor.DynamicInput.Config.Mode == DynamicInputMode.RelativeRectangle)
            {
                this.Services.Validators.SlabValidator.ValidateDimension(result.Value, true, out var error);
                args.ErrorMessage = error;
            }
            else
            {
                this.Services.Validators.SlabValidator.ValidatePosition(result.Value, out var error);
                args.ErrorMessage = error;
            }
        }

        private void MessageBus_SlabSelectionChanged(object sender, SlabSelectionChangedEventArgs e)
        {
            this.currentSlab = e.Slab;
            this.currentSlabType = e.SlabType;
        }

        /// <summary>
        /// Builds and commits the slab; returns false without changes unless an end corner is
        /// pending.
        /// </summary>
        private bool HandleAddingSlabToTheModel(Point3D point)
        {
            if (this.state != ToolState.SelectEndPoint)
            {
                return false;
            }
            
            var vertices = MatsSlabsHelper.GetRectangleSlabVertices(this.selectedStartPoint, point, false);
            var points = vertices.Select(p => MatsSlabsHelper.Convert(p));
            
            // The shape is anchored at the start corner, with width and height as absolute axis
            // differences, so any drag direction works. Start (2, 3) to end (-1, 7) gives width 3
            // and height 4.
            var shape = new ShapeModel(
                new CoreAssets.Geometry.Data.PolygonData(points),
                MatsSlabsHelper.ConvertToIPoint(this.selectedStartPoint),
                Math.Abs(this.selectedStartPoint.X - point.X), 
                Math.Abs(this.selectedStartPoint.Y - point.Y));

            // Running the addition inside UndoAction registers it with the undo manager.
            UndoAction.Run(this.UndoManager, () => MatsSlabsHelper.AddNewSlabToEditor(
                this.EditorContext.ProjectContext.Model,
                shape,
                this.currentSlab,
                this.currentSlabType));

            // The snapping cache and model geometry are updated right after the addition, so the
            // new slab is known to both at once.
            this.EditorContext.SnappingCache.UpdateSnappingCache(this.Project);
            this.EditorContext.ModelContext.Geometry.Update(shape);

            // Returning to the start-corner state keeps the tool active for the next slab.
            this.state = ToolState.SelectStartPoint;
            this.SetupDynamicInputRegular(Strings.StringSpecifyStartPoint, true, false, true);
            this.Renderer.RedrawNodesAndAssignments();
            this.Renderer.RedrawSlabsAndDependencies();
            MatsModelHelper.PostModelChangeAction(this.Project.Model, Services.Renderer);

            return true;
        }

        private void HandleInputPointChange()
        {
            if (this.EditorContext.Settings.DynamicInput.Enabled)
            {
                return;
            }

            this.Viewports.InvalidateCurrent();
        }

        private bool HasUserMovedMouse(Point3D point)
        {
            // True only when both X and Y pass the base check against the snapping distance from
            // the start corner. It needs selectedStartPoint to be set, which its callers ensure by
            // testing for the end-corner state first.
            return this.HasUserMovedMouse(this.selectedStartPoint.X, point.X, this.EditorContext.Snapping.GetDistance()) &&
                   this.HasUserMovedMouse(this.selectedStartPoint.Y, point.Y, this.EditorContext.Snapping.GetDistance());
        }

        /// <summary>
        /// Constrains the end corner to a square whose side is the shorter of the two extents,
        /// keeping each direction's sign from the start corner. Example: start (0, 0) and cursor
        /// (5, 2): X dominates, so X becomes 0 + 1 × 2 = 2 and Y stays 2, giving (2, 2). With equal
        /// extents the else branch runs. The passed point is changed in place and returned; without
        /// Ctrl or a start corner it comes back unchanged.
        /// </summary>
        private Point3D PerformSquareMode(Point3D planePosition)
        {
            var startPosition = this.selectedStartPoint;
            if (this.IsSquareMode() && startPosition != null && planePosition != null)
            {
                var widthX = planePosition.X - startPosition.X;
                var widthY = planePosition.Y - startPosition.Y;
                var endX = startPosition.X;
                var endY = startPosition.Y;

                if (Math.Abs(widthX) > Math.Abs(widthY))
                {
                    endX = endX + (Math.Sign(widthX) * Math.Abs(widthY));
                    endY = planePosition.Y;
                }
                else
                {
                    endY = endY + (Math.Sign(widthY) * Math.Abs(widthX));
                    endX = planePosition.X;
                }

                planePosition.X = endX;
                planePosition.Y = endY;
                return planePosition;
            }

            return planePosition;
        }

        private bool IsSquareMode()
        {
            // Polled at each call, so pressing or releasing either Ctrl key changes the shape on
            // the next mouse or input event.
            return System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl)
                   || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl);
        }
    }
}
