namespace MeldaZa.Products.Mats.Editor.Core
{
    using System.Collections.Generic;
    using System.Windows;
    using API;
    using CoreAssets.GUI.DesktopControls.Editor;
    using Model.Entities.Others;
    using Rendering;
    using Rendering.API;

    /// <summary>
    /// MatsEditor
    /// </summary>
    /// <seealso cref="EyeshotEditor" />
    internal sealed class MatsEditor : EyeshotEditor
    {
        /// <summary>
        /// The grid renderer
        /// </summary>
        private readonly CoreGridRenderer coreGridRenderer;

        /// <summary>
        /// The editor context
        /// </summary>
        private IEditorContext editorContext;
        
        /// <summary>
        /// The drawing helper
        /// </summary>
        private readonly CoreAssets.GUI.DesktopControls.Editor.Core.DrawingHelper drawingHelper;
        
        /// <summary>
        /// The stipple
        /// </summary>
        public ushort Stipple = 0xF0F0;

        /// <summary>
        /// Gets the core renderers.
        /// </summary>
        /// <value>
        /// The core renderers.
        /// </value>
        public List<BaseCoreRenderer> CoreRenderers { get; } = new List<BaseCoreRenderer>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MatsEditor"/> class.
        /// </summary>
        /// <param name="is2DViewport">if set to <c>true</c> [is2 d viewport].</param>
        public MatsEditor(bool is2DViewport)
            : base(is2DViewport)
        {
            // The grid renderer goes first in the list, so it sets its context and draws before
            // the other renderers. The same list is built in all three constructors and should be
            // kept in step.
            this.coreGridRenderer = new CoreGridRenderer();
            this.CoreRenderers.Add(this.coreGridRenderer);
            this.CoreRenderers.AddRange(new BaseCoreRenderer[]
            {
                new PointLoadCoreRenderer(),
                new AreaLoadCoreRenderer(),
                new ColumnsCoreRenderer(),
                new PilesCoreRenderer(),
                new SlabsCoreRenderer(),
                new NodesCoreRenderer(),
				new RestraintsCoreRenderer(),
				new AnalyticalModelCoreRenderer(),
				new DynamicDimensionsCoreRenderer(),
                new ContoursCoreRenderer()
             });

            // The helper is created after the renderers, and the overlay draws the coordinate
            // origin with it.
            this.drawingHelper = new CoreAssets.GUI.DesktopControls.Editor.Core.DrawingHelper(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatsEditor"/> class.
        /// </summary>
        /// <param name="is2DViewport">if set to <c>true</c> [is2 d viewport].</param>
        /// <param name="enableHardwareAcceleration">if set to <c>true</c> [enable hardware acceleration].</param>
        public MatsEditor(bool is2DViewport, bool enableHardwareAcceleration)
            : base(is2DViewport, enableHardwareAcceleration)
        {
            this.coreGridRenderer = new CoreGridRenderer();
            this.CoreRenderers.Add(this.coreGridRenderer);
            this.CoreRenderers.AddRange(new BaseCoreRenderer[]
            {
                new PointLoadCoreRenderer(),
                new AreaLoadCoreRenderer(),
                new ColumnsCoreRenderer(),
                new PilesCoreRenderer(),
                new SlabsCoreRenderer(),
                new NodesCoreRenderer(),
				new RestraintsCoreRenderer(),
				new AnalyticalModelCoreRenderer(),
				new DynamicDimensionsCoreRenderer(),
                new ContoursCoreRenderer()
            });

            this.drawingHelper = new CoreAssets.GUI.DesktopControls.Editor.Core.DrawingHelper(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatsEditor"/> class.
        /// </summary>
        public MatsEditor()
        {
            this.coreGridRenderer = new CoreGridRenderer();
            this.CoreRenderers.Add(this.coreGridRenderer);
            this.CoreRenderers.AddRange(new BaseCoreRenderer[]
            {
                new PointLoadCoreRenderer(),
                new AreaLoadCoreRenderer(),
                new ColumnsCoreRenderer(),
                new PilesCoreRenderer(),
                new SlabsCoreRenderer(),
                new NodesCoreRenderer(),
				new RestraintsCoreRenderer(),
				new AnalyticalModelCoreRenderer(),
				new DynamicDimensionsCoreRenderer(),
                new ContoursCoreRenderer()
            });

            this.drawingHelper = new CoreAssets.GUI.DesktopControls.Editor.Core.DrawingHelper(this);
        }

        /// <summary>
        /// Gets the grid visuals.
        /// </summary>
        /// <value>
        /// The grid visuals.
        /// </value>
        public IDictionary<GridLineModel, System.Tuple<devDept.Geometry.Point3D, devDept.Geometry.Point3D>> GridVisuals => this.coreGridRenderer.VisualEnds;

        /// <summary>
        /// Gets the visual line ends.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <returns>Where the given segment will appear along with it's name.</returns>
        public System.Tuple<devDept.Geometry.Point3D, devDept.Geometry.Point3D> GetVisualLineEnds(CoreAssets.Geometry.Data.SegmentData segment)
        {
            return this.coreGridRenderer.GetVisualLineEnds(segment);
        }
        
        /// <summary>
        /// Gets the drawing helper.
        /// </summary>
        internal CoreAssets.GUI.DesktopControls.Editor.Core.DrawingHelper DrawingHelper => this.drawingHelper;

        /// <summary>
        /// Sets the context.
        /// </summary>
        /// <param name="context">The context.</param>
        public void SetContext(IEditorContext context)
        {
            this.editorContext = context;
            this.CoreRenderers.ForEach(item => item.SetContext(context));

            // Typed coordinates reach the active tool as the mouse does.
            this.DynamicInput.ValueValidation += (s, e) => this.ActiveTool?.HandleDynamicInputCoordinateValidation(e);
            this.DynamicInput.CoordinateChanged += (s, e) => this.ActiveTool?.HandleDynamicInputCoordinateChange(e);
            this.DynamicInput.SnapRequested += (s, e) => this.ActiveTool?.HandleDynamicInputCoordinateSnapRequested(e);
            this.DynamicInput.CoordinateCommited += (s, e) => this.ActiveTool?.HandleDynamicInputCoordinateCommited(e);
        }

        /// <summary>
        /// Sets the grid renderer.
        /// </summary>
        /// <param name="gridRenderer">The grid renderer.</param>
        public void SetGridRenderer(IGridRenderer gridRenderer)
        {
            this.CoreRenderers.ForEach(item => item.SetGridRenderer(gridRenderer));
        }

        /// <summary>
        /// Sets the analytical model calculator.
        /// </summary>
        /// <param name="analyticalModelCalculator">The analytical model calculator.</param>
        public void SetAnalyticalModelCalculator(Mats.Core.IAnalyticalModelCalculator analyticalModelCalculator)
        {
            this.CoreRenderers.ForEach(item => item.SetAnalyticalModel(analyticalModelCalculator));
        }

        /// <summary>
        /// Recalculates the camera position.
        /// </summary>
        /// <param name="newUnit">The new unit.</param>
        /// <param name="oldUnit">The old unit.</param>
        public void RecalculateCameraPosition(CoreAssets.Units.UnitSets.IUnit newUnit, CoreAssets.Units.UnitSets.IUnit oldUnit)
        {
            // Every coordinate is converted with the structure dimension unit set, so the camera
            // keeps the same view of the model after a unit change.
            CoreAssets.Units.UnitSets.IGenericUnitConverter unitH = this.editorContext.ProjectContext.Model.Units.StructureDimensionAttributeSet.UnitSet;

            // Despite the names, camTarget holds the camera location and center holds the target.
            // camDir runs from target to location.
            devDept.Geometry.Point3D camTarget = this.Camera.Location;

            devDept.Geometry.Point3D center = this.Camera.Target;
            devDept.Geometry.Vector3D camDir = new devDept.Geometry.Vector3D(center, camTarget);

            // The target point is converted in place, so center now holds the new-unit target.
            center.X = unitH.Convert(oldUnit, newUnit, center.X);
            center.Y = unitH.Convert(oldUnit, newUnit, center.Y);
            center.Z = unitH.Convert(oldUnit, newUnit, center.Z);

            // The offset is converted separately and added to the new target. For example, with a
            // target at 1 and a location at 3 scaled by 1000, the target becomes 1000 and the
            // location becomes 3000.
            devDept.Geometry.Vector3D newVec = new devDept.Geometry.Vector3D();
            newVec.X = unitH.Convert(oldUnit, newUnit, camDir.X);
            newVec.Y = unitH.Convert(oldUnit, newUnit, camDir.Y);
            newVec.Z = unitH.Convert(oldUnit, newUnit, camDir.Z);

            devDept.Geometry.Point3D newPt = new devDept.Geometry.Point3D();
            newPt.X = center.X + newVec.X;
            newPt.Y = center.Y + newVec.Y;
            newPt.Z = center.Z + newVec.Z;

            this.Camera.Location = newPt;
            // The clipping planes and bounding box are updated after the move because scaled
            // distances can place the model outside the old planes.
            this.AdjustNearAndFarPlanes();
            this.Entities.UpdateBoundingBox();
            this.Camera.UpdateLocation();
        }

        /// <summary>
        /// Draws the grid.
        /// </summary>
        protected void DrawGrid()
        {
            // Nothing is drawn before SetContext has run, because the grid renderer needs the
            // context.
            if (this.editorContext == null)
            {
                return;
            }

            this.coreGridRenderer.RenderBackground();
        }

        /// <summary>
        /// The tool of the active scope; it gets this editor's mouse, key and overlay events.
        /// </summary>
        public API.IMatsEditorTool ActiveTool { get; set; }

        private System.Windows.Input.Key? keyTakenByInput;

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var screen = this.ScreenPosition(e.GetPosition(this));
            var world = this.ScreenToWorld(screen);

            // The typed fields show where the cursor is, unless the tool moves them to its insertion point.
            if (!this.DynamicInput.ShouldFollowInsertionPoint)
            {
                this.DynamicInput.HandleEditorMousePositionChanged(world);
            }

            this.ActiveTool?.HandleMouseMove(e, screen, world);

            // With dynamic input on, the tools leave the redraw to it: its box follows the cursor.
            if (this.editorContext?.Settings.DynamicInput.Enabled == true)
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            var screen = this.ScreenPosition(e.GetPosition(this));
            this.ActiveTool?.HandleMouseDown(e, screen, this.ScreenToWorld(screen));
        }

        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            var screen = this.ScreenPosition(e.GetPosition(this));
            this.ActiveTool?.HandleMouseUp(e, screen, this.ScreenToWorld(screen));
        }

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // While coordinates are typed, the keys go to the dynamic input (their release too, so
            // that e.g. the Escape that drops the input does not also cancel the tool).
            if (this.DynamicInput.HandleKey(e.Key))
            {
                this.keyTakenByInput = e.Key;
                e.Handled = true;
                this.Invalidate();
                return;
            }

            this.ActiveTool?.HandleKeyDown(e);
        }

        protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (this.keyTakenByInput == e.Key)
            {
                this.keyTakenByInput = null;
                e.Handled = true;
                return;
            }

            this.ActiveTool?.HandleKeyUp(e);
        }

        /// <summary>
        /// WPF gives the pointer in device-independent units; the viewport works in device pixels.
        /// </summary>
        private System.Drawing.Point ScreenPosition(System.Windows.Point position) =>
            new System.Drawing.Point((int)(position.X * this.DpiScaleX), (int)(position.Y * this.DpiScaleY));

        /// <summary>
        /// Draws the overlay.
        /// </summary>
        /// <param name="data">The data.</param>
        protected override void DrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data)
        {
            // Foreground renderers run only once the grid can compute dimensions; until then the
            // overlay shows only the origin.
            if (this.coreGridRenderer.CanCalculateDimensions)
            {
                this.CoreRenderers.ForEach(item => item.RenderForeground());
            }

            this.drawingHelper.DrawCoordinateOrigin();

            // The active tool draws its feedback at the last mouse position.
            if (this.DrawToolsOverlay && this.ActiveTool != null)
            {
                var screen = this.ScreenPosition(System.Windows.Input.Mouse.GetPosition(this));
                this.ActiveTool.HandleDrawOverlay(data, screen, this.ScreenToWorld(screen));
            }

            // The dynamic input's prompt and typed values (or why a value is refused) beside the point it follows.
            var input = this.DynamicInput;
            if (this.DrawToolsOverlay && input.Config.Enabled && input.DrawLocation != null)
            {
                var at = this.WorldToScreen(input.DrawLocation);
                var text = input.ErrorMessage ?? $"{input.Prompt}  X: {input.Config.XValue.Value:0.###} {input.Config.XValue.Unit}  Y: {input.Config.YValue.Value:0.###} {input.Config.YValue.Unit}";
                this.drawingHelper.DrawTextInBorder(new devDept.Geometry.Point3D(at.X + 15, at.Y - 15), text, System.Drawing.ContentAlignment.TopLeft, new Thickness(4, 2, 3, 2),
                    RendererConstants.CursorTextBoxBackgroundColor, System.Drawing.Color.Black, RendererConstants.CursorTextBoxBorderColor,
                    FontsCache.GetOrCreate(RendererConstants.DefaultFontName, RendererConstants.ContoursLegendItemFontSize));
            }

            // Draws all the overlays.
            base.DrawOverlay(data);
        }

        /// <summary>
        /// Graphics the draw viewport background.
        /// </summary>
        /// <param name="data">The data.</param>
        protected override void DrawViewportBackground(devDept.Eyeshot.Environment.DrawSceneParams data)
        {
            // The background is cleared to white on every draw before the grid is drawn over it.
            this.renderContext.ClearColor(System.Drawing.Color.White);
            this.DrawGrid();
        }

        /// <summary>
        /// Initializes the batch image export.
        /// </summary>
        /// <param name="size">The size.</param>
        public override void InitBatchImageExport(System.Windows.Size size)
        {
            // Tool overlays are turned off before the base export starts, so exported images do
            // not include them.
            this.DrawToolsOverlay = false;
            base.InitBatchImageExport(size);
        }
    }
}
