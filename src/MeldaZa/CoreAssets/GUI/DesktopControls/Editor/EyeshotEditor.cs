using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor
{
    /// <summary>
    /// The CAD viewport of the model editors: a 2D (plan) or 3D Eyeshot model, with or without
    /// hardware acceleration, plus the editor services the tools and renderers share (dynamic input,
    /// camera helpers, text drawing, image export).
    /// </summary>
    public class EyeshotEditor : devDept.Eyeshot.Model
    {
        /// <summary>
        /// Tolerance of the camera rotation comparisons.
        /// </summary>
        private const double RotationTolerance = 1e-6;

        /// <summary>
        /// Name of the invisible entity that keeps an empty scene fittable.
        /// </summary>
        private const string FakeEntityName = "__EyeshotEditorFakeEntity";

        public EyeshotEditor()
            : this(false)
        {
        }

        public EyeshotEditor(bool is2DViewport)
            : this(is2DViewport, true)
        {
        }

        public EyeshotEditor(bool is2DViewport, bool enableHardwareAcceleration)
        {
            Is2DViewport = is2DViewport;
            IsHardwareAccelerationEnabled = enableHardwareAcceleration;
            DynamicInput = new DynamicInputProvider();
            ViewPortConfigurator = new ViewportConfigurator();
        }

        public bool Is2DViewport { get; }

        public bool IsHardwareAccelerationEnabled { get; }

        /// <summary>
        /// The fields typed next to the cursor.
        /// </summary>
        public DynamicInputProvider DynamicInput { get; }

        /// <summary>
        /// The toggle buttons of the viewport tool bar (pan, zoom, rotate).
        /// </summary>
        public ViewportConfigurator ViewPortConfigurator { get; }

        /// <summary>
        /// Text shown over the viewport while it is busy (null: none).
        /// </summary>
        public string BusyText { get; set; }

        /// <summary>
        /// Extra margin (pixels) added by <see cref="ZoomFitExt"/>.
        /// </summary>
        public int ZoomFitMarginAddition { get; set; }

        /// <summary>
        /// When set, the next mouse-down is ignored (e.g. the click that activated the viewport).
        /// </summary>
        public bool IgnoreNextMouseDown { get; set; }

        /// <summary>
        /// When <see cref="IgnoreNextMouseDown"/> was last set.
        /// </summary>
        public DateTime IgnoreNextMouseDownTimestamp { get; set; }

        /// <summary>
        /// Whether the tools draw their overlay (off while images are exported).
        /// </summary>
        public bool DrawToolsOverlay { get; set; } = true;

        /// <summary>
        /// World coordinates of the lower-left corner of the viewport (set by <see cref="UpdateExtremeCoordinates"/>).
        /// </summary>
        public Point3D LowerLeftWorldCoord { get; private set; } = new Point3D();

        /// <summary>
        /// World coordinates of the upper-right corner of the viewport (set by <see cref="UpdateExtremeCoordinates"/>).
        /// </summary>
        public Point3D UpperRightWorldCoord { get; private set; } = new Point3D();

        /// <summary>
        /// True when the rotation is the plan view (top view, no rotation).
        /// </summary>
        public static bool IsCameraInDefaultPosition(Quaternion rotation)
        {
            if (rotation == null)
            {
                return false;
            }

            return Math.Abs(rotation.X) < RotationTolerance && Math.Abs(rotation.Y) < RotationTolerance
                && Math.Abs(rotation.Z) < RotationTolerance && Math.Abs(Math.Abs(rotation.W) - 1) < RotationTolerance;
        }

        /// <summary>
        /// True when the camera looks at the plan from above without rotation.
        /// </summary>
        public bool IsCameraInDefaultPosition() => IsCameraInDefaultPosition(Camera.Rotation);

        /// <summary>
        /// True when the camera looks along the plan (the view direction lies in the XY plane), where
        /// points cannot be picked on the plan.
        /// </summary>
        public bool IsCameraSetSideways()
        {
            var direction = Camera.Location - Camera.Target;
            var length = direction.Length;
            return length > 0 && Math.Abs(direction.Z / length) < 1e-3;
        }

        /// <summary>
        /// Recomputes <see cref="LowerLeftWorldCoord"/> and <see cref="UpperRightWorldCoord"/> from the viewport size.
        /// </summary>
        public void UpdateExtremeCoordinates()
        {
            var size = Size;
            LowerLeftWorldCoord = ScreenToWorld(new System.Drawing.Point(0, size.Height));
            UpperRightWorldCoord = ScreenToWorld(new System.Drawing.Point(size.Width, 0));
        }

        /// <summary>
        /// Fits the model in the viewport, keeping <see cref="ZoomFitMarginAddition"/> free around it.
        /// </summary>
        public void ZoomFitExt(bool invalidate = true)
        {
            var entities = Entities.Where(item => item.Visible).ToList();
            ActiveViewport.ZoomFit(entities.Count > 0 ? entities : Entities.ToList(), false, margin: ZoomFitMarginAddition);
            UpdateExtremeCoordinates();
            if (invalidate)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Sets the view direction, then fits the model.
        /// </summary>
        public void ZoomFit3D(viewType view, bool invalidate = true)
        {
            SetView(view);
            ZoomFitExt(invalidate);
        }

        /// <summary>
        /// Fits the workspace (the model, or the fake entity of an empty scene).
        /// </summary>
        public void ZoomToWorkspace()
        {
            AddFakeEntityIfEmpty();
            ZoomFitExt();
        }

        /// <summary>
        /// Puts the camera back to the plan view.
        /// </summary>
        public void ResetCameraParameters()
        {
            Camera.Rotation = new Quaternion();
            Camera.ProjectionMode = projectionType.Orthographic;
            Camera.ZoomFactor = 1;
            Camera.UpdateLocation();
        }

        /// <summary>
        /// Ends a running pan/zoom/rotate action.
        /// </summary>
        public void ResetActionMode()
        {
            ActionMode = actionType.None;
            ViewPortConfigurator.DisableToggleButton(actionType.None);
        }

        /// <summary>
        /// Removes the mouse-wheel message filter of the Windows host (none here).
        /// </summary>
        public void RemoveMessageFilter()
        {
        }

        /// <summary>
        /// Gives the keyboard focus to the viewport.
        /// </summary>
        public void SetFocusExt()
        {
            if (IsVisible && Focusable)
            {
                SetFocus();
            }
        }

        /// <summary>
        /// Gives the keyboard focus to the viewport (the key that asked for it, if any, is not used).
        /// </summary>
        public void SetFocus(System.Windows.Input.KeyEventArgs e) => SetFocusExt();

        /// <summary>
        /// True when the mouse is over one of the visual objects drawn on the viewport (tool bar, view cube).
        /// </summary>
        public bool IsMouseWithinVisualObjects() => false;

        /// <summary>
        /// True when the scene holds only the fake entity added by <see cref="AddFakeEntityIfEmpty"/>.
        /// </summary>
        public bool ViewportHasSingleFakeEntity() => Entities.Count == 1 && IsFakeEntity(Entities[0]);

        /// <summary>
        /// Adds an invisible point so that an empty scene can still be fitted.
        /// </summary>
        public void AddFakeEntityIfEmpty()
        {
            if (Entities.Count == 0)
            {
                Entities.Add(new Line(new Point3D(0, 0, 0), new Point3D(1, 1, 0)) { EntityData = FakeEntityName, Color = Color.Transparent, ColorMethod = colorMethodType.byEntity });
            }
        }

        /// <summary>
        /// Draws text at a screen position over the scene (nothing is painted by this stand-in viewport).
        /// </summary>
        public void DrawTextExt(int x, int y, string text, Font font, Color textColor, Color fillColor, ContentAlignment textAlign, RotateFlipType rotateFlip = RotateFlipType.RotateNoneFlipNone, bool drawBorder = false)
        {
        }

        /// <summary>
        /// The triangle of the mesh under the screen point: returns its index + 1 (0 when none),
        /// with the world point hit and the index of the triangle.
        /// </summary>
        public int FindClosestTriangle(Mesh mesh, System.Drawing.Point screenPoint, out Point3D hitPoint, out int triangleIndex)
        {
            hitPoint = null;
            triangleIndex = -1;
            if (mesh?.Vertices == null || mesh.Triangles == null)
            {
                return 0;
            }

            var world = ScreenToWorld(screenPoint);
            for (var i = 0; i < mesh.Triangles.Length; i++)
            {
                var t = mesh.Triangles[i];
                var a = mesh.Vertices[t.V1];
                var b = mesh.Vertices[t.V2];
                var c = mesh.Vertices[t.V3];
                if (TryBarycentric(world, a, b, c, out var u, out var v, out var w))
                {
                    hitPoint = new Point3D(world.X, world.Y, u * a.Z + v * b.Z + w * c.Z);
                    triangleIndex = i;
                    return i + 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// The scene as a PNG image of the viewport size (for the reports).
        /// </summary>
        public byte[] ExportToPngForReporter(bool fixRotation)
        {
            var size = Size;
            return ExportToPng(new Size(size.Width, size.Height), null, fixRotation);
        }

        /// <summary>
        /// The scene as a PNG image of the given size; <paramref name="beforePngGeneration"/> runs after
        /// the scene is rendered and before the image is encoded.
        /// </summary>
        public byte[] ExportToPng(Size size, Action beforePngGeneration = null, bool fixRotation = false)
        {
            using (var bitmap = RenderToBitmap(size))
            {
                beforePngGeneration?.Invoke();
                if (fixRotation)
                {
                    bitmap.RotateFlip(RotateFlipType.RotateNoneFlipNone);
                }

                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Gives the viewport the size of the images about to be exported.
        /// </summary>
        public virtual void InitBatchImageExport(System.Windows.Size size)
        {
            Width = size.Width;
            Height = size.Height;
            Measure(size);
            Arrange(new System.Windows.Rect(size));
        }

        private static bool IsFakeEntity(Entity entity) => Equals(entity.EntityData, FakeEntityName);

        private static bool TryBarycentric(Point3D p, Point3D a, Point3D b, Point3D c, out double u, out double v, out double w)
        {
            var d = (b.Y - c.Y) * (a.X - c.X) + (c.X - b.X) * (a.Y - c.Y);
            u = v = w = 0;
            if (Math.Abs(d) < 1e-12)
            {
                return false;
            }

            u = ((b.Y - c.Y) * (p.X - c.X) + (c.X - b.X) * (p.Y - c.Y)) / d;
            v = ((c.Y - a.Y) * (p.X - c.X) + (a.X - c.X) * (p.Y - c.Y)) / d;
            w = 1 - u - v;
            const double eps = -1e-9;
            return u >= eps && v >= eps && w >= eps;
        }
    }

    /// <summary>
    /// The toggle buttons of the viewport tool bar.
    /// </summary>
    public class ViewportConfigurator
    {
        /// <summary>
        /// Releases the toggle button of the action (the tool bar is not shown by this stand-in viewport).
        /// </summary>
        public void DisableToggleButton(actionType action)
        {
        }
    }
}
