/*
 * Turns the main camera and the view-cube camera to the top-front orientation, taking each varying
 * angle from a pair 360 degrees apart, whichever is nearer the current value. Both overrides cast
 * their camera to SphericalCamera and read attitude and heading; bank is never read and is always
 * set to 0. For CameraAxis.X only attitude varies, between 45 and -315, and heading is 0. Other
 * axes use attitude -45 or 315 with heading 90 or -270. Only the main path passes mainRect on.
 */
using Ab3d.CameraManipulation;
using Ab3d.Cameras;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.ViewCubeControl.CameraPositionSetters
{
    /// <summary>
    /// Adds no state; dependencies go to CameraPositionSetterBase.
    /// </summary>
    internal sealed class TopFrontCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Forwards all five arguments to the base constructor unchanged.
        /// </summary>
        internal TopFrontCameraPositionSetter(
            CustomTargetPositionCamera mainTargetPositionCamera,
            Viewport3D mainViewport,
            RadSlider mainScaleSlider,
            CustomTargetPositionCamera viewCubeTargetPositionCamera,
            LinearEquation equationForSlider) : base(
                mainTargetPositionCamera,
                mainViewport,
                mainScaleSlider,
                viewCubeTargetPositionCamera,
                equationForSlider)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Passes the chosen angles with mainRect and the duration to the five-argument overload;
        /// the cast throws InvalidCastException for a camera that is not a SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var heading = mainSphericalCamera.Heading;
            // The test is strict, so attitude -135 (180 from 45 and from -315) resolves to -315.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: attitude 250 is 205 from 45 and 565 from -315, so 45.
                SetMainCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    0,
                    0,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Example: attitude 200 is 245 from -45 and 115 from 315, so 315; heading -200 is
                // 290 from 90 and 70 from -270, so -270.
                SetMainCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 90) < Math.Abs(heading - (-270)) ? 90 : -270,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Applies the same targets to the view-cube camera's own current angles, passing only the
        /// duration.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            var viewCubeSphericalCamera = (SphericalCamera)ViewCubeTargetPositionCamera;

            var attitude = viewCubeSphericalCamera.Attitude;
            var heading = viewCubeSphericalCamera.Heading;
            if (ViewCubeTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    0,
                    0,
                    animationDuration);
            }
            else
            {
                // Here a tie at attitude 135 (180 from both) goes to 315.
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 90) < Math.Abs(heading - (-270)) ? 90 : -270,
                    animationDuration);
            }
        }

        #endregion
    }
}
