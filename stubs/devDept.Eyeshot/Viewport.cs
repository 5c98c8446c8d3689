// Plain stand-in for the Eyeshot viewport and camera: the camera keeps its pose, and the viewport maps world
// points to screen pixels with a top-down orthographic view scaled so that Distance spans the viewport height.
using System;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace devDept.Eyeshot
{
    public class Camera
    {
        public enum perspectiveFitType { Quick, Accurate }

        public Point3D Location { get; set; } = new Point3D(0, 0, 100);
        public Point3D Target { get; set; } = new Point3D();
        public double Distance { get; set; } = 100;
        public Quaternion Rotation { get; set; } = new Quaternion();
        public projectionType ProjectionMode { get; set; } = projectionType.Orthographic;
        public double ZoomFactor { get; set; } = 1;

        /// <summary>Places the location at Distance from Target along the current view direction.</summary>
        public void UpdateLocation()
        {
            var direction = Location - Target;
            var length = direction.Length;
            direction = length > 0 ? direction / length : new Vector3D(0, 0, 1);
            Location = Target + direction * Distance;
        }
    }

    public class Viewport
    {
        private readonly Environment owner;

        public Viewport(Environment owner) => this.owner = owner;

        public Camera Camera { get; } = new Camera();
        public BackgroundSettings Background { get; } = new BackgroundSettings();
        public ViewCubeIcon ViewCubeIcon { get; } = new ViewCubeIcon();
        public CoordinateSystemIcon CoordinateSystemIcon { get; } = new CoordinateSystemIcon();
        public ToolBar ToolBar { get; } = new ToolBar();

        public Size Size => new Size(Math.Max(1, (int)owner.ActualWidth), Math.Max(1, (int)owner.ActualHeight));

        /// <summary>x, y, width and height of the viewport in pixels.</summary>
        public int[] GetViewFrame() => new[] { 0, 0, Size.Width, Size.Height };

        private double PixelsPerUnit => Size.Height / Math.Max(Camera.Distance, 1e-9);

        /// <summary>
        /// Camera rotation and projection mode are ignored here: the point is always mapped
        /// top-down with Z dropped, where Eyeshot projects through the full camera. With a 200 x
        /// 100 view and Distance 10, there are ten pixels per unit and the Target maps to (100,
        /// 50).
        /// </summary>
        public Point3D WorldToScreen(Point3D point) => new Point3D(
            Size.Width / 2.0 + (point.X - Camera.Target.X) * PixelsPerUnit,
            Size.Height / 2.0 + (point.Y - Camera.Target.Y) * PixelsPerUnit,
            0);

        public Point3D ScreenToWorld(System.Drawing.Point point) => new Point3D(
            Camera.Target.X + (point.X - Size.Width / 2.0) / PixelsPerUnit,
            Camera.Target.Y + (Size.Height - point.Y - Size.Height / 2.0) / PixelsPerUnit,
            0);

        /// <summary>
        /// Every view gives the same identity rotation in this stub, while Eyeshot turns the camera
        /// to the standard view asked for.
        /// </summary>
        public void SetView(viewType view) => Camera.Rotation = new Quaternion();

        /// <summary>Centres the camera on the entities' bounding box and sets Distance to the larger side.</summary>
        public void ZoomFit(IList<Entity> entities, bool selectedOnly, Camera.perspectiveFitType fitMode = Camera.perspectiveFitType.Quick, int margin = 0, bool updateCameraLocation = true)
        {
            var min = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue);
            var max = new Point3D(double.MinValue, double.MinValue, double.MinValue);
            var any = false;
            foreach (var entity in entities)
            {
                if (selectedOnly && !entity.Selected || entity.BoxMin == null || entity.BoxMax == null)
                    continue;
                any = true;
                min = new Point3D(Math.Min(min.X, entity.BoxMin.X), Math.Min(min.Y, entity.BoxMin.Y), Math.Min(min.Z, entity.BoxMin.Z));
                max = new Point3D(Math.Max(max.X, entity.BoxMax.X), Math.Max(max.Y, entity.BoxMax.Y), Math.Max(max.Z, entity.BoxMax.Z));
            }
            if (any)
            {
                Camera.Target = new Point3D((min.X + max.X) / 2, (min.Y + max.Y) / 2, (min.Z + max.Z) / 2);
                Camera.Distance = Math.Max(Math.Max(max.X - min.X, max.Y - min.Y), 1e-6) * (1 + 2.0 * margin / Math.Max(Size.Height, 1));
                Camera.UpdateLocation();
            }
            owner.RaiseViewFitted();
        }
    }
}
