/*
 * Turns both the main camera and the view-cube camera to the front orientation, choosing each
 * non-zero angle as whichever of 90 and -270 lies nearer the camera's current value. For
 * CameraAxis.X the turn is carried by attitude, and heading is fixed at 0. For any other axis it
 * is carried by heading, and attitude is fixed at 0. Bank is always 0 and is never read. The
 * main-camera override passes mainRect to its base overload; the view-cube override passes only
 * the duration.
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
    /// Keeps no fields; its dependencies are handed to CameraPositionSetterBase.
    /// </summary>
    internal sealed class FrontCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Passes its five arguments straight to the base constructor.
        /// </summary>
        internal FrontCameraPositionSetter(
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
        /// Reads only attitude and heading, because bank is always set to 0; the cast throws
        /// InvalidCastException if the camera is not a SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var heading = mainSphericalCamera.Heading;
            // A strict comparison sends the tie point -90 (180 from both) to -270.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: attitude -100 is 190 from 90 and 170 from -270, so -270.
                SetMainCameraPosition(
                    Math.Abs(attitude - 90) < Math.Abs(attitude - (-270)) ? 90 : -270,
                    0,
                    0,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Here only heading varies, so heading 30 (60 from 90, 300 from -270) gives 90.
                SetMainCameraPosition(
                    0,
                    0,
                    Math.Abs(heading - 90) < Math.Abs(heading - (-270)) ? 90 : -270,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Applies the same rule to the view-cube camera's own angles, passing only the duration to
        /// the base overload.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            var viewCubeSphericalCamera = (SphericalCamera)ViewCubeTargetPositionCamera;

            var attitude = viewCubeSphericalCamera.Attitude;
            var heading = viewCubeSphericalCamera.Heading;
            if (ViewCubeTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - 90) < Math.Abs(attitude - (-270)) ? 90 : -270,
                    0,
                    0,
                    animationDuration);
            }
            else
            {
                // Example: heading -300 is 390 from 90 and 30 from -270, so -270.
                base.SetViewCubeCameraPosition(
                    0,
                    0,
                    Math.Abs(heading - 90) < Math.Abs(heading - (-270)) ? 90 : -270,
                    animationDuration);
            }
        }

        #endregion
    }
}
