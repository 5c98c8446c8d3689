// Stand-in for the Ab3d camera library (Ab3d.Cameras): spherical cameras that turn heading, attitude, bank and
// distance around a target into a WPF camera on the viewport they drive.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace Ab3d.Cameras
{
    /// <summary>The axis a camera treats as "up" in its default pose.</summary>
    public enum Axis { x, y, z }

    public abstract class BaseCamera : FrameworkElement
    {
        public static readonly DependencyProperty TargetViewport3DProperty = DependencyProperty.Register(
            nameof(TargetViewport3D), typeof(Viewport3D), typeof(BaseCamera), new PropertyMetadata(null, (d, e) => ((BaseCamera)d).Refresh()));

        public Viewport3D TargetViewport3D
        {
            get => (Viewport3D)GetValue(TargetViewport3DProperty);
            set => SetValue(TargetViewport3DProperty, value);
        }

        public event EventHandler CameraChanged;

        /// <summary>Writes the camera's pose to the target viewport.</summary>
        public void Refresh()
        {
            if (TargetViewport3D != null)
                TargetViewport3D.Camera = CreateCamera();
            CameraChanged?.Invoke(this, EventArgs.Empty);
        }

        protected abstract ProjectionCamera CreateCamera();

        protected static void Changed(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((BaseCamera)d).Refresh();
    }

    public enum ProjectionType { Perspective, Orthographic }

    public abstract class SphericalCamera : BaseCamera
    {
        public static readonly DependencyProperty HeadingProperty = DependencyProperty.Register(nameof(Heading), typeof(double), typeof(SphericalCamera), new PropertyMetadata(0d, Changed));
        public static readonly DependencyProperty AttitudeProperty = DependencyProperty.Register(nameof(Attitude), typeof(double), typeof(SphericalCamera), new PropertyMetadata(0d, Changed));
        public static readonly DependencyProperty BankProperty = DependencyProperty.Register(nameof(Bank), typeof(double), typeof(SphericalCamera), new PropertyMetadata(0d, Changed));
        public static readonly DependencyProperty DistanceProperty = DependencyProperty.Register(nameof(Distance), typeof(double), typeof(SphericalCamera), new PropertyMetadata(10d, Changed));
        public static readonly DependencyProperty CameraWidthProperty = DependencyProperty.Register(nameof(CameraWidth), typeof(double), typeof(SphericalCamera), new PropertyMetadata(10d, Changed));
        public static readonly DependencyProperty CameraTypeProperty = DependencyProperty.Register(nameof(CameraType), typeof(ProjectionType), typeof(SphericalCamera), new PropertyMetadata(ProjectionType.Perspective, Changed));

        /// <summary>Degrees about the up axis.</summary>
        public double Heading { get => (double)GetValue(HeadingProperty); set => SetValue(HeadingProperty, value); }

        /// <summary>Degrees above (negative) or below the horizon.</summary>
        public double Attitude { get => (double)GetValue(AttitudeProperty); set => SetValue(AttitudeProperty, value); }

        /// <summary>Degrees of roll about the view direction.</summary>
        public double Bank { get => (double)GetValue(BankProperty); set => SetValue(BankProperty, value); }

        public double Distance { get => (double)GetValue(DistanceProperty); set => SetValue(DistanceProperty, value); }

        public double CameraWidth { get => (double)GetValue(CameraWidthProperty); set => SetValue(CameraWidthProperty, value); }

        public ProjectionType CameraType { get => (ProjectionType)GetValue(CameraTypeProperty); set => SetValue(CameraTypeProperty, value); }

        protected abstract Point3D GetTargetPosition();

        /// <summary>Direction from the camera to its target for the current angles (y up, heading 0 looks along -z).</summary>
        public Vector3D GetLookDirection()
        {
            var h = Heading * Math.PI / 180;
            var a = Attitude * Math.PI / 180;
            return new Vector3D(-Math.Sin(h) * Math.Cos(a), Math.Sin(a), -Math.Cos(h) * Math.Cos(a));
        }

        public Vector3D GetUpDirection()
        {
            var look = GetLookDirection();
            var right = Vector3D.CrossProduct(look, new Vector3D(0, 1, 0));
            if (right.LengthSquared < 1e-12)
                right = new Vector3D(1, 0, 0);
            right.Normalize();
            var up = Vector3D.CrossProduct(right, look);
            var b = Bank * Math.PI / 180;
            return up * Math.Cos(b) + right * Math.Sin(b);
        }

        protected override ProjectionCamera CreateCamera()
        {
            var look = GetLookDirection();
            var position = GetTargetPosition() - look * Distance;
            return CameraType == ProjectionType.Orthographic
                ? new OrthographicCamera(position, look, GetUpDirection(), CameraWidth)
                : new PerspectiveCamera(position, look, GetUpDirection(), 45);
        }
    }

    /// <summary>A spherical camera that looks at a target position.</summary>
    public class TargetPositionCamera : SphericalCamera
    {
        public static readonly DependencyProperty TargetPositionProperty = DependencyProperty.Register(nameof(TargetPosition), typeof(Point3D), typeof(TargetPositionCamera), new PropertyMetadata(new Point3D(), Changed));

        public Point3D TargetPosition { get => (Point3D)GetValue(TargetPositionProperty); set => SetValue(TargetPositionProperty, value); }

        protected override Point3D GetTargetPosition() => TargetPosition;
    }
}
