using System;
using System.Linq;
using System.Windows.Input;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Rendering;
using devDept.Geometry;
using DrawSceneParams = devDept.Eyeshot.Environment.DrawSceneParams;
using EyeshotEnvironment = devDept.Eyeshot.Environment;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.Grid.Tools
{
    /// <summary>
    ///     Tool for adding grid lines.
    /// </summary>
    internal sealed class AddGridLineTool : BaseAddTool, IAddGridLineTool
    {
        private bool horizontal;
        private Point3D insertionPoint;
        private readonly IMatsLimits matsLimits;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddGridLineTool"/> class.
        /// </summary>
        /// <param name="viewportsManager">Viewport manager.</param>
        /// <param name="matsLimits">Limits of the model.</param>
        public AddGridLineTool(IToolServices viewportsManager, IMatsLimits matsLimits)
            : base(viewportsManager)
        {
            this.matsLimits = matsLimits;
        }

        /// <summary>
        /// Gets or sets a value indicating whether tool is in horizontal mode.
        /// </summary>
        public bool Horizontal
        {
            get
            {
                return horizontal;
            }

            set
            {
                // The axis inputs are only reconfigured when the direction actually changes.
                if (horizontal != value)
                {
                    horizontal = value;
                    EnableDisableDynamicInputValues();
                }
            }
        }

        /// <summary>
        ///     Method called when user moves mouse over viewport control.
        /// </summary>
        /// <param name="args"> Mouse event arguments.</param>
        /// <param name="screenPosition">The actual screen position of mouse (regardless of any snap).</param>
        /// <param name="planePosition">The actual plane position of mouse (regardless of any snap).</param>
        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
            // The typed insertion point is cleared on every mouse move, so the preview returns to
            // following the cursor until the user types again.
            insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            // Over on-screen visual objects the tool neither snaps nor updates the status bar,
            // leaving those objects to handle the mouse.
            if (this.Editor.IsMouseWithinVisualObjects())
            {
                return;
            }

            this.Editor.PaintBackBufferAndSwapBuffers();

            planePosition = PerformSnap(SnapItemType.All, planePosition);

            Services.GuiController.StatusBar.UpdateCurrentCoordinates(planePosition);
            base.HandleMouseMove(args, screenPosition, planePosition);
        }

        /// <summary>
        /// Method called when user moved mouse over child editable element.
        /// </summary>
        /// <param name="data">Graphical parameters used to draw the entities.</param>
        /// <param name="screenPosition">The actual screen position of mouse (regardless of any snap).</param>
        /// <param name="planePosition">The actual plane position of mouse (regardless of any snap).</param>
        public override void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
            base.HandleDrawOverlay(data, screenPosition, planePosition);

            if (planePosition == null || !CanHandleUserInput(false))
            {
                return;
            }

            planePosition = PerformSnapOverlay(SnapItemType.All, planePosition);

            // A typed insertion point, when present, wins over the snapped cursor position for the
            // preview line.
            this.DrawLine(this.insertionPoint ?? planePosition);
            if (this.insertionPoint != null)
            {
                this.DrawInsertionPoint(this.insertionPoint);
            }
        }

        /// <summary>
        ///     Method called when user presses mouse button over viewport control.
        /// </summary>
        /// <param name="args"> Mouse event arguments.</param>
        /// <param name="screenPosition">The actual screen position of mouse (regardless of any snap).</param>
        /// <param name="planePosition">The actual plane position of mouse (regardless of any snap).</param>
        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            base.HandleMouseDown(args, screenPosition, planePosition);
            // A right click cancels the tool instead of placing a line and marks the event handled
            // so no context menu or other handler reacts to it.
            if (args.ChangedButton == MouseButton.Right)
            {
                args.Handled = true;
                Cancel();
                return;
            }

            if (args.ChangedButton != MouseButton.Left)
            {
                return;
            }

            if (!this.Editor.IsMouseWithinVisualObjects() && CanHandleUserInput(true))
            {
                planePosition = PerformSnap(SnapItemType.All, planePosition);

                // Only the coordinate across the line matters: a horizontal line is fixed by Y, a
                // vertical one by X.
                double finalLinePositionX = Horizontal ? planePosition.Y : planePosition.X;
                // Rounding happens before the duplicate check, so two clicks that round to the
                // same value count as the same line.
                finalLinePositionX = MatsGeometryHelper.RoundValue(finalLinePositionX);

                HandlePuttingGridLineAtFinalPosition(finalLinePositionX);
            }
        }

        /// <summary>
        /// Cancels current tool execution.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();

            // Asking the message bus to toggle this tool lets the toolbar manager reselect its
            // wrapper, which switches the add tool off.
            Services.MessageBus.RequestToggleTool(this);

            this.insertionPoint = null;
            this.Viewports.InvalidateCurrent();
        }

        /// <summary>
        /// Called when editor detects selecting tool.
        /// </summary>
        public override void OnActivated()
        {
            base.OnActivated();
            SetupDynamicInputRegular(Strings.StringSpecifyInsertionPoint, true, false, true);
            EnableDisableDynamicInputValues();
        }

        /// <summary>
        /// Called when editor detects deselecting tool.
        /// </summary>
        public override void OnDeactivated()
        {
            base.OnDeactivated();

            this.insertionPoint = null;
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = false;
            // Clearing the prompt and inputs on deactivation stops a stale insertion prompt from
            // showing under another tool.
            SetupDynamicInputRegular(string.Empty, false, false, true);
        }

        /// <summary>
        /// Handles event that occurs when user finishes inserting coordinate in dynamic input mode.
        /// </summary>
        /// <param name="args">
        /// The args.
        /// </param>
        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
            base.HandleDynamicInputCoordinateCommited(args);

            // Typed coordinates skip the rounding used for mouse clicks and go straight to the
            // duplicate and limit checks.
            this.HandlePuttingGridLineAtFinalPosition(this.Horizontal ? args.Point.Y : args.Point.X);

            args.Handled = true;
        }

        /// <summary>
        /// Handles event that occurs when user changes coordinate in dynamic input mode.
        /// </summary>
        /// <param name="args">
        /// The args.
        /// </param>
        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
            // Set before the base handler so the dynamic input box follows the typed point rather
            // than the cursor during this change.
            this.Editor.DynamicInput.ShouldFollowInsertionPoint = true;

            base.HandleDynamicInputCoordinateChange(args);

            this.insertionPoint = args.Point;

            this.Editor.Invalidate();
        }

        /// <summary>
        /// Enables or disables only one coordinate, proper axis.
        /// </summary>
        private void EnableDisableDynamicInputValues()
        {
            // Only the axis that fixes the line is editable: Y for horizontal lines, X for
            // vertical ones.
            Editor.DynamicInput.Config.XValue.Enabled = !Horizontal;
            Editor.DynamicInput.Config.YValue.Enabled = Horizontal;
        }

        /// <summary>
        /// Draws line.
        /// </summary>
        /// <param name="plane">The plane.</param>
        private void DrawLine(Point3D plane)
        {
            // The smart grid box is preferred; the virtual box is the fallback when it is null.
            // The union with the model bounds makes the preview span the whole model even when it
            // extends past the grid.
            var gridBox = Renderer.Grid.SmartGridBox ?? Renderer.Grid.VirtualGridBox;
            gridBox = gridBox.Union(this.Project.Model.ModelBoundingBox.GetBoundingBox());

            var firstPointPlane = Horizontal ? new Point3D(gridBox.MinX, plane.Y) : new Point3D(plane.X, gridBox.MinY);
            var lastPointPlane = Horizontal ? new Point3D(gridBox.MaxX, plane.Y) : new Point3D(plane.X, gridBox.MaxY);

            RenderContext.SetColorWireframe(RendererConstants.AddGridLineColor, false);
            RenderContext.SetLineSizeExt(RendererConstants.AddGridLineThickness);
            RenderContext.DrawLine(Editor.WorldToScreen(firstPointPlane), Editor.WorldToScreen(lastPointPlane));
        }

        private void HandlePuttingGridLineAtFinalPosition(double coordinate)
        {
            // Existing lines in the same direction drive both the duplicate check and the next
            // label, so lines of the other direction never affect the label sequence.
            var horizontalOrVertical = this.Project.Model.GridLines.Where(line => line.IsHorizontal == Horizontal).ToList();

            // This can happen as the total count check looks at both directions.
            bool canAddGridLine = !horizontalOrVertical.Any(line => GeometryUtilities.Tolerance.AreEqualCoarse(line.Location, coordinate));


            // A line is added only if no line of this direction sits at the same coordinate
            // (coarse tolerance) and this direction holds fewer than GridLinesPerDirection lines;
            // with a limit of 20 and 20 vertical lines, a vertical click does nothing but
            // horizontal ones still work.
            if (canAddGridLine && EditorContext.ProjectContext.Model.GridLines.Count(item => item.IsHorizontal == Horizontal) < matsLimits.GridLinesPerDirection)
            {
                var modelInfo = EditorContext.ProjectContext.Model.ModelInfo;
                var labelOrderAndType = Horizontal ? modelInfo.HorizontalLabelOrderAndType : modelInfo.VerticalLabelOrderAndType;
                var labels = horizontalOrVertical.GetLabels();
                var nextLabel = AssignmentsHelper.GetNextGridLabel(labels, labelOrderAndType);
                // Insertion and spacing recalculation run as one undo action, so a single undo
                // removes the line and restores the old spacing together.
                UndoAction.Run(UndoManager, () =>
                {
                    // The new line is created with spacing 0; ReApplySpacing on the next line
                    // recomputes spacing for this direction once the line is in its ordered place.
                    this.Project.Model.PutAtRightPosition(new GridLineModel(coordinate, 0, Horizontal, nextLabel), true);
                    this.Project.Model.ReApplySpacing(Horizontal);
                });

                // The snapping cache is refreshed after the model change so the next mouse move
                // can snap to the new line.
                EditorContext.Snapping.Cache.UpdateSnappingCache(this.Project);

                Renderer.RedrawGridAndDependencies();
                Renderer.Invalidate();
            }
        }
    }


    /// <summary>
    /// The tool event args.
    /// </summary>
    internal sealed class ToolEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolEventArgs"/> class. 
        /// </summary>
        /// <param name="tool">
        /// The tool. 
        /// </param>
        public ToolEventArgs(ToolWrapper tool)
        {
            this.Tool = tool;
        }

        /// <summary>
        /// Gets the tool. 
        /// </summary>
        public ToolWrapper Tool { get; }
    }

}
