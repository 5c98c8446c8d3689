/*
 * Subclasses pick the attitude, bank and heading of a preset view and pass them to the protected
 * helpers. For the main camera, the helper first sets the target, width and distance from the
 * model bounds, then sets the angles. Each value is animated when a positive duration is given.
 * Each camera is refreshed once after its three angles are set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using Ab3d.Cameras;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.ViewCubeControl.CameraPositionSetters
{
    /// <summary>
    /// Turns the main camera and the view cube camera to one preset view. The main camera also
    /// looks at the centre of the model's bounds from a distance that shows them whole; the scale
    /// slider follows that distance through the slider equation.
    /// </summary>
    internal abstract class CameraPositionSetterBase
    {
        protected CameraPositionSetterBase(CustomTargetPositionCamera mainTargetPositionCamera,
                                           Viewport3D mainViewport,
                                           RadSlider mainScaleSlider,
                                           CustomTargetPositionCamera viewCubeTargetPositionCamera,
                                           LinearEquation equationForSlider)
        {
            // Both cameras are required; the viewport, slider and equation may be null, and the
            // slider is left alone when it or the equation is null.
            MainTargetPositionCamera = mainTargetPositionCamera ?? throw new ArgumentNullException(nameof(mainTargetPositionCamera));
            MainViewport = mainViewport;
            MainScaleSlider = mainScaleSlider;
            ViewCubeTargetPositionCamera = viewCubeTargetPositionCamera ?? throw new ArgumentNullException(nameof(viewCubeTargetPositionCamera));
            EquationForSlider = equationForSlider;
        }

        protected CustomTargetPositionCamera MainTargetPositionCamera { get; }

        protected Viewport3D MainViewport { get; }

        protected RadSlider MainScaleSlider { get; }

        protected CustomTargetPositionCamera ViewCubeTargetPositionCamera { get; }

        protected LinearEquation EquationForSlider { get; }

        internal abstract void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration);

        internal abstract void SetViewCubeCameraPosition(Duration animationDuration);

        protected void SetMainCameraPosition(double attitude, double bank, double heading, Rect3D mainRect, Duration animationDuration)
        {
            // An empty rect leaves the target, width and distance as they were, and only the
            // angles turn.
            if (!mainRect.IsEmpty)
            {
                MainTargetPositionCamera.TargetPosition = new Point3D(mainRect.X + mainRect.SizeX / 2, mainRect.Y + mainRect.SizeY / 2, mainRect.Z + mainRect.SizeZ / 2);
                // The distance is twice the box diagonal; a 3 by 4 by 0 box has diagonal 5, so the
                // camera width becomes 5 and the distance 10.
                var diagonal = Math.Sqrt(mainRect.SizeX * mainRect.SizeX + mainRect.SizeY * mainRect.SizeY + mainRect.SizeZ * mainRect.SizeZ);
                // A rect of zero size still moves the target but keeps the old width and distance.
                if (diagonal > 0)
                {
                    MainTargetPositionCamera.CameraWidth = diagonal;
                    Turn(MainTargetPositionCamera, SphericalCamera.DistanceProperty, 2 * diagonal, animationDuration);
                    if (MainScaleSlider != null && EquationForSlider != null)
                    {
                        // The slider is set straight away, even while the distance animates; slope
                        // 2 and intercept 1 turn distance 10 into slider value 21.
                        MainScaleSlider.Value = EquationForSlider.GetY(2 * diagonal);
                    }
                }
            }

            Turn(MainTargetPositionCamera, attitude, bank, heading, animationDuration);
        }

        protected void SetViewCubeCameraPosition(double attitude, double bank, double heading, Duration animationDuration)
        {
            Turn(ViewCubeTargetPositionCamera, attitude, bank, heading, animationDuration);
        }

        private static void Turn(SphericalCamera camera, double attitude, double bank, double heading, Duration animationDuration)
        {
            Turn(camera, SphericalCamera.AttitudeProperty, attitude, animationDuration);
            Turn(camera, SphericalCamera.BankProperty, bank, animationDuration);
            Turn(camera, SphericalCamera.HeadingProperty, heading, animationDuration);
            // Refresh runs once, after all three angles are set.
            camera.Refresh();
        }

        private static void Turn(SphericalCamera camera, DependencyProperty property, double value, Duration animationDuration)
        {
            // Only a duration with a positive time span animates; zero, Automatic and Forever just
            // set the value.
            if (animationDuration.HasTimeSpan && animationDuration.TimeSpan > TimeSpan.Zero)
            {
                // With FillBehavior.Stop the animation lets go of the property when it ends, so
                // the local value set below is what remains afterwards.
                camera.BeginAnimation(property, new DoubleAnimation(value, animationDuration) { FillBehavior = FillBehavior.Stop });
            }

            // The value is set locally in every case, so the property ends at the target whether
            // or not it was animated.
            camera.SetValue(property, value);
        }
    }
}
