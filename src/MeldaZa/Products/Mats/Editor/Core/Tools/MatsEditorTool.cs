using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using devDept.Graphics;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports.API;
using Point = System.Drawing.Point;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// Base of the editor tools: the viewport, context and services a tool works with, the event
    /// handlers a tool overrides, and the snapping, dynamic input and drawing steps tools share.
    /// </summary>
    internal abstract class MatsEditorTool : NotifyPropertyChangedObjectBase, IMatsEditorTool
    {
        protected MatsEditorTool(IToolServices services)
        {
            this.Services = services ?? throw new ArgumentNullException(nameof(services));
        }

        public bool IsActive { get; private set; }

        protected IToolServices Services { get; }

        protected IViewportsManager Viewports => this.Services.Viewports;

        protected IModelEditorViewport ActiveViewport => this.Viewports.ActiveViewport as IModelEditorViewport;

        protected IEditorContext EditorContext => this.ActiveViewport?.EditorContext;

        protected MatsEditor Editor => this.ActiveViewport?.Editor;

        protected Select.SelectionManager Selection => this.EditorContext?.Selection;

        protected IViewportsRenderer Renderer => this.Services.Renderer;

        protected RenderContextBase RenderContext => this.Editor?.renderContext;

        protected DrawingHelper DrawingHelper => this.ActiveViewport?.DrawingHelper;

        protected IProjectContext Project => this.Services.ProjectContext;

        protected IUndoManager UndoManager => this.Services.UndoManager;

        protected ISettingsManager Settings => this.Services.SettingsManager;

        /// <summary>
        /// The structural grid is drawn and has lines, so grid intersections can be picked.
        /// </summary>
        protected bool IsStructuralGridVisible =>
            this.EditorContext?.RenderOptions.ShowGrid == true && this.Project.Model.GridLines.Any();

        private Point3D lastInputPoint;

        /// <summary>
        /// The last point the tool took, the base of relative input (the editor's dynamic input reads it too).
        /// </summary>
        protected Point3D LastInputPoint
        {
            get => this.lastInputPoint;
            set
            {
                this.lastInputPoint = value;
                if (this.Editor != null)
                {
                    this.Editor.DynamicInput.Config.LastInputPoint = value;
                }
            }
        }

        /// <summary>
        /// Turns the orthogonal constraint off while the tool needs free input.
        /// </summary>
        protected bool ForceOrthoDisabled { get; set; }

        public virtual void OnActivated() => this.IsActive = true;

        public virtual void OnDeactivated()
        {
            this.DeactivateDynamicInput();
            this.IsActive = false;
        }

        public virtual void HandleChangedState()
        {
        }

        public virtual void Cancel() => this.DeactivateDynamicInput();

        public virtual void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
        }

        public virtual void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
        }

        public virtual void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
        {
        }

        public virtual void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition)
        {
        }

        public virtual void HandleKeyDown(KeyEventArgs args)
        {
        }

        /// <summary>
        /// Escape cancels what the tool is doing.
        /// </summary>
        public virtual void HandleKeyUp(KeyEventArgs args)
        {
            if (args.Key == Key.Escape)
            {
                this.Cancel();
            }
        }

        public virtual void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
        {
        }

        public virtual void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
        {
        }

        public virtual void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
        {
        }

        public virtual void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
        {
            args.SnappedPoint = this.PerformSnap(SnapItemType.All, args.InputPoint);
        }

        /// <summary>
        /// Takes one input point (a click or a typed point); true when the tool used it. Here the
        /// point only becomes the last input point, the base of relative input.
        /// </summary>
        public virtual bool HandleInputPoint(Point3D point, bool isPreciseInput = false)
        {
            this.LastInputPoint = point;
            return false;
        }

        /// <summary>
        /// A right click cancels the tool's current step.
        /// </summary>
        protected virtual bool TryCancel(MouseButtonEventArgs args)
        {
            if (args.ChangedButton != MouseButton.Right)
            {
                return false;
            }

            this.Cancel();
            return true;
        }

        /// <summary>
        /// Input is taken only in an active model editor viewport and not while the model is being
        /// changed; while a point is being typed in the dynamic input, only the calls that allow
        /// it (clicks) go on.
        /// </summary>
        protected bool CanHandleUserInput(bool allowWhenAnotherPointIsBeingInput = true, bool handleDynamicInput = true) =>
            this.EditorContext != null && !this.Project.IsModelBeingChanged()
            && (allowWhenAnotherPointIsBeingInput || !handleDynamicInput || this.Editor?.DynamicInput.Config.Active != true);

        /// <summary>
        /// The snap point near the point among the requested kinds, or the point itself.
        /// </summary>
        protected Point3D PerformSnap(SnapItemType types, Point3D point)
        {
            if (point == null || this.EditorContext == null)
            {
                return point;
            }

            var result = this.EditorContext.Snapping.Snap(this.EditorContext.RenderOptions, types, point);
            return result.Point ?? point;
        }

        /// <summary>
        /// Snaps as <see cref="PerformSnap"/> does and marks the snapped point in the overlay.
        /// </summary>
        protected Point3D PerformSnapOverlay(SnapItemType types, Point3D point)
        {
            var snapped = this.PerformSnap(types, point);
            if (snapped != null && !ReferenceEquals(snapped, point))
            {
                this.DrawPoint(snapped, EyeshotHelper.Convert(this.Settings.ObjectsSettings.NodesColor), 9);
            }

            return snapped;
        }

        protected void SetupDynamicInputRegular(string prompt, bool enabled = true, bool active = false, bool shouldFollowInsertionPoint = false) =>
            this.SetupDynamicInput(DynamicInputMode.Regular, prompt, enabled, active, shouldFollowInsertionPoint);

        protected void SetupDynamicInputRelative(string prompt, bool enabled = true, bool active = false, bool shouldFollowInsertionPoint = false) =>
            this.SetupDynamicInput(DynamicInputMode.Relative, prompt, enabled, active, shouldFollowInsertionPoint);

        /// <summary>
        /// Relative input of a rectangle's opposite corner (width and height from the first one).
        /// </summary>
        protected void SetupDynamicInputRelativeRectangle(string prompt, bool enabled = true, bool active = false, bool shouldFollowInsertionPoint = false) =>
            this.SetupDynamicInput(DynamicInputMode.RelativeRectangle, prompt, enabled, active, shouldFollowInsertionPoint);

        protected void DeactivateDynamicInput()
        {
            var input = this.Editor?.DynamicInput;
            if (input == null)
            {
                return;
            }

            input.Config.Active = false;
            input.Config.Enabled = false;
            input.ShouldFollowInsertionPoint = false;
        }

        protected bool HasUserMovedMouse(Point3D from, Point3D to, double distance = 0) =>
            from != null && to != null && from.DistanceTo(to) > distance;

        /// <summary>
        /// The same test on one coordinate (e.g. a grid line's location).
        /// </summary>
        protected bool HasUserMovedMouse(double from, double to, double distance = 0) => Math.Abs(from - to) > distance;

        /// <summary>
        /// As <see cref="HasUserMovedMouse(Point3D, Point3D, double)"/>, ignoring Z.
        /// </summary>
        protected bool HasUserMovedMouseOnXYPlane(Point3D from, Point3D to, double distance = 0) =>
            from != null && to != null && Math.Sqrt((from.X - to.X) * (from.X - to.X) + (from.Y - to.Y) * (from.Y - to.Y)) > distance;

        protected bool IsControlKeyPressed() => Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

        protected void DrawInsertionPoint(Point3D point) =>
            this.DrawPoint(point, EyeshotHelper.Convert(this.Settings.ObjectsSettings.NodesColor), 7);

        protected void DrawSingleNode(Point3D point) =>
            this.DrawPoint(point, EyeshotHelper.Convert(this.Settings.ObjectsSettings.NodesColor), 5);

        /// <summary>
        /// The rubber line from the base point to the current point.
        /// </summary>
        protected void DrawMoveIndicator(Point3D from, Point3D to)
        {
            if (from == null || to == null || this.Editor == null)
            {
                return;
            }

            this.DrawingHelper.DrawMoveIndicator(this.Editor.WorldToScreen(from), this.Editor.WorldToScreen(to),
                this.Settings.ToolHelperColor, this.Settings.MoveIndicatorSize, 2f, 1f);
        }

        /// <summary>
        /// The move indicator of a grid line, with the distance it moves beside the cursor.
        /// </summary>
        protected void DrawGridMoveIndicator(Point3D from, Point3D to, double change)
        {
            this.DrawMoveIndicator(from, to);
            if (from == null || to == null || this.Editor == null)
            {
                return;
            }

            var screen = this.Editor.WorldToScreen(to);
            this.DrawingHelper.DrawTextInBorder(new Point3D(screen.X + 7, screen.Y - 6), change.ToString("0.###"), ContentAlignment.TopLeft,
                new System.Windows.Thickness(4, 2, 3, 2),
                RendererConstants.CursorTextBoxBackgroundColor,
                Color.Black,
                RendererConstants.CursorTextBoxBorderColor,
                FontsCache.GetOrCreate(RendererConstants.DefaultFontName, RendererConstants.ContoursLegendItemFontSize));
        }

        protected void DrawSinglePoint(Point3D point, Color color, float size) => this.DrawPoint(point, color, size);

        protected void DrawNodes(IEnumerable<Point3D> points, Color color, float size)
        {
            foreach (var point in points)
            {
                this.DrawPoint(point, color, size);
            }
        }

        private void SetupDynamicInput(DynamicInputMode mode, string prompt, bool enabled, bool active, bool shouldFollowInsertionPoint)
        {
            var input = this.Editor?.DynamicInput;
            if (input == null || !this.Settings.DynamicInput.Enabled)
            {
                return;
            }

            input.Config.Mode = mode;
            input.Config.Enabled = enabled;
            input.Config.XValue.Enabled = input.Config.YValue.Enabled = true;
            input.Config.Active = active;
            input.ShouldFollowInsertionPoint = shouldFollowInsertionPoint;
            input.SetPrompt(prompt);
        }

        private void DrawPoint(Point3D point, Color color, float size)
        {
            var renderContext = this.RenderContext;
            if (point == null || renderContext == null)
            {
                return;
            }

            var screen = this.Editor.WorldToScreen(point);
            renderContext.SetPointSize(size, true, false);
            renderContext.SetColorMaterial(color);
            renderContext.DrawPoints(new[] { screen });
        }
    }
}
