// Plain stand-in for the Eyeshot viewport control: it keeps the scene (entities, blocks, layers, materials,
// text styles), the camera and the view state the code sets, maps world to screen through the camera, and
// draws nothing (no graphics device here).
using System;
using System.ComponentModel;
using System.Drawing;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Eyeshot
{
    public delegate void drawCallback<T>(T myParams);

    public class Environment : System.Windows.Controls.Control
    {
        public Environment()
        {
            Blocks = new BlockKeyedCollection();
            Layers = new LayerKeyedCollection();
            Materials = new MaterialKeyedCollection();
            TextStyles = new TextStyleKeyedCollection();
            Entities = new EntityList(this);
            Viewports = new System.Collections.Generic.List<Viewport> { new Viewport(this) };
        }

        /// <summary>Parameters handed to overlay and background drawing.</summary>
        public class DrawSceneParams
        {
            public RenderContextBase RenderContext { get; set; }
            public Viewport Viewport { get; set; }
        }

        /// <summary>Parameters an entity receives when it is drawn.</summary>
        public class DrawBaseParams<T>
        {
            public DrawBaseParams(GfxParams gfxParams) => GfxParams = gfxParams;
            public GfxParams GfxParams { get; }
        }

        /// <summary>The scene an entity is drawn in.</summary>
        public class GfxParams
        {
            public GfxParams(Environment environment) => Blocks = environment.Blocks;
            public BlockKeyedCollection Blocks { get; }
        }

        public class CameraMoveEventArgs : EventArgs
        {
            public CameraMoveEventArgs(Camera camera) => Camera = camera;
            public Camera Camera { get; }
        }

        public readonly RenderContextBase renderContext = new NullRenderContext();

        public EntityList Entities { get; }
        public BlockKeyedCollection Blocks { get; }
        public LayerKeyedCollection Layers { get; }
        public MaterialKeyedCollection Materials { get; }
        public TextStyleKeyedCollection TextStyles { get; }
        public System.Collections.Generic.List<Viewport> Viewports { get; }
        public Viewport ActiveViewport => Viewports[0];
        public Viewport DefaultViewport => Viewports[0];
        public Camera Camera => ActiveViewport.Camera;
        public ZoomSettings Zoom { get; } = new ZoomSettings();
        public BackfaceSettings Backface { get; } = new BackfaceSettings();
        public actionType ActionMode { get; set; }
        public bool IsBusy { get; private set; }
        public bool IsHardwareAccelerated => false;
        public Size Size => ActiveViewport.Size;
        public double DpiScaleX { get; set; } = 1;
        public double DpiScaleY { get; set; } = 1;

        public event EventHandler<CameraMoveEventArgs> CameraMoveBegin;
        public event EventHandler<CameraMoveEventArgs> CameraMoveEnd;
        public event EventHandler ViewFitted;

        private bool drawing;

        /// <summary>Asks WPF for a new pass, which runs the code's background and overlay drawing.</summary>
        public virtual void Invalidate()
        {
            if (!drawing)
                InvalidateVisual();
        }

        /// <summary>
        /// Paints nothing but a transparent fill, so the viewport takes the mouse as the real control does, and
        /// runs the background and overlay drawing (the tools work out their boxes there).
        /// </summary>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, new System.Windows.Rect(RenderSize));
            drawing = true;
            try
            {
                var data = new DrawSceneParams { RenderContext = renderContext, Viewport = ActiveViewport };
                DrawViewportBackground(data);
                DrawOverlay(data);
            }
            finally
            {
                drawing = false;
            }
        }

        /// <summary>A click gives the viewport the keyboard focus, so the tools get their keys.</summary>
        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        public void PaintBackBufferAndSwapBuffers() { }

        public void CompileUserInterfaceElements() { }

        public virtual void AdjustNearAndFarPlanes() { }

        public void EmptyTextureCache() { }

        /// <summary>Gives the viewport the keyboard focus; the key event that asked for it, if any, is not needed here.</summary>
        public void SetFocus(System.Windows.Input.KeyEventArgs e = null) => Focus();

        public void UpdateBoundingBox() => Entities.UpdateBoundingBox();

        public void InvalidateCursor() { }

        /// <summary>Screen position of a world point through the active camera.</summary>
        public Point3D WorldToScreen(Point3D point) => ActiveViewport.WorldToScreen(point);

        public Point3D[] WorldToScreen(System.Collections.Generic.IList<Point3D> points)
        {
            var result = new Point3D[points.Count];
            for (var i = 0; i < result.Length; i++)
                result[i] = ActiveViewport.WorldToScreen(points[i]);
            return result;
        }

        public Point3D ScreenToWorld(System.Drawing.Point point) => ActiveViewport.ScreenToWorld(point);

        public void ZoomFit() => ZoomFit(Entities, false);

        public void ZoomFit(System.Collections.Generic.IList<Entity> entities, bool selectedOnly)
        {
            ActiveViewport.ZoomFit(entities, selectedOnly);
        }

        public void SetView(viewType view) => ActiveViewport.SetView(view);

        /// <summary>Runs the work unit on a background worker, then hands its completion back on the caller's thread.</summary>
        public void StartWork(WorkUnit workUnit)
        {
            IsBusy = true;
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += (s, e) => workUnit.RunDoWork(worker, e);
            worker.RunWorkerCompleted += (s, e) =>
            {
                IsBusy = false;
                workUnit.RunWorkerCompleted(this, e);
            };
            worker.RunWorkerAsync();
        }

        protected virtual void DrawOverlay(DrawSceneParams data) { }

        protected virtual void DrawViewportBackground(DrawSceneParams data) { }

        protected virtual void OnCameraMoveBegin(CameraMoveEventArgs e) => CameraMoveBegin?.Invoke(this, e);

        protected virtual void OnCameraMoveEnd(CameraMoveEventArgs e) => CameraMoveEnd?.Invoke(this, e);

        protected virtual void OnViewFitted(EventArgs e) => ViewFitted?.Invoke(this, e);

        internal void RaiseViewFitted() => OnViewFitted(EventArgs.Empty);

        /// <summary>Image of the scene. With no renderer, the picture is the background alone.</summary>
        public virtual Bitmap RenderToBitmap(Size size)
        {
            var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (var g = System.Drawing.Graphics.FromImage(bitmap))
                g.Clear(Color.White);
            return bitmap;
        }
    }

    /// <summary>The Eyeshot CAD control.</summary>
    public class Model : Environment
    {
    }

    public class ZoomSettings
    {
        public Camera.perspectiveFitType PerspectiveFitMode { get; set; }
        public zoomStyleType ZoomStyle { get; set; }
        public double Speed { get; set; } = 1;
        public int FitMargin { get; set; } = 20;
    }

    public class BackfaceSettings
    {
        public Color Color { get; set; } = Color.Gray;
    }

    public class BackgroundSettings
    {
        public System.Windows.Media.Brush TopColor { get; set; }
        public System.Windows.Media.Brush BottomColor { get; set; }
    }


    /// <summary>Background work that the viewport runs and whose completion it reports.</summary>
    public abstract class WorkUnit
    {
        internal void RunDoWork(BackgroundWorker worker, DoWorkEventArgs e) => DoWork(worker, e);

        internal void RunWorkerCompleted(Environment environment, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                WorkFailed(e.Error);
            else if (e.Cancelled)
                WorkCancelled(environment);
            else
                WorkCompleted(environment);
        }

        protected virtual void DoWork(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs) { }

        /// <summary>True when cancellation was asked for; marks the work as cancelled.</summary>
        protected bool Cancelled(BackgroundWorker worker, DoWorkEventArgs doWorkEventArgs)
        {
            if (!worker.CancellationPending)
                return false;
            doWorkEventArgs.Cancel = true;
            return true;
        }

        protected virtual void WorkCompleted(Environment environment) { }

        protected virtual void WorkCancelled(Environment environment) { }

        protected virtual void WorkFailed(Exception ex) { }
    }
}

namespace devDept.Eyeshot.Control
{
    /// <summary>The view cube drawn in a viewport corner (not drawn here).</summary>
    public class ViewCubeIcon
    {
        public bool Visible { get; set; } = true;
    }

    public class CoordinateSystemIcon
    {
        public bool Visible { get; set; } = true;
    }

    public class ToolBar
    {
        public bool Visible { get; set; } = true;
    }
}
