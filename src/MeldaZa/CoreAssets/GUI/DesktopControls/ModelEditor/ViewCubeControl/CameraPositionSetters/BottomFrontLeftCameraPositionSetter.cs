/*
 * Turns the main camera and the view-cube camera to one fixed corner orientation, choosing each
 * target angle as whichever of two values 360 degrees apart lies nearer the camera's current
 * angle. Each override casts its camera to SphericalCamera, reads attitude, bank and heading, and
 * picks an angle set by the camera's MainAxis: one set for CameraAxis.X and another for any other
 * axis. The main-camera path also forwards the bounds mainRect to the base overload. The view-cube
 * path forwards only the duration, and both overrides use the same target angles in matching
 * branches.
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
    /// Adds no fields; the cameras, viewport, slider and equation all go to
    /// CameraPositionSetterBase, which exposes the cameras as MainTargetPositionCamera and
    /// ViewCubeTargetPositionCamera.
    /// </summary>
    internal sealed class BottomFrontLeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Passes all five arguments unchanged to the base constructor and does nothing else.
        /// </summary>
        internal BottomFrontLeftCameraPositionSetter(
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
        /// Builds the main camera's target attitude, bank and heading from its current angles, then
        /// hands them with mainRect and animationDuration to the five-argument
        /// SetMainCameraPosition overload.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            // An explicit cast, so this throws InvalidCastException if the main camera is not a
            // SphericalCamera.
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // The comparisons are strict, so an exact tie picks the second candidate: attitude
            // -145 is 180 from both 35 and -325 and yields -325.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: attitude 10, bank -100 and heading -200 give 35 (25 versus 335), -240
                // (140 versus 220) and -224.5 (24.5 versus 335.5).
                SetMainCameraPosition(
                    Math.Abs(attitude - 35) < Math.Abs(attitude - (-325)) ? 35 : -325,
                    Math.Abs(bank - 120) < Math.Abs(bank - (-240)) ? 120 : -240,
                    Math.Abs(heading - 135.5) < Math.Abs(heading - (-224.5)) ? 135.5 : -224.5,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // For any axis other than X, bank is fixed at 0 and is never read.
                SetMainCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    0,
                    Math.Abs(heading - 135) < Math.Abs(heading - (-225)) ? 135 : -225,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Uses the same rule and targets as the main camera, but reads and moves the view-cube
        /// camera, and passes no bounds.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            var viewCubeSphericalCamera = (SphericalCamera)ViewCubeTargetPositionCamera;

            var attitude = viewCubeSphericalCamera.Attitude;
            var bank = viewCubeSphericalCamera.Bank;
            var heading = viewCubeSphericalCamera.Heading;
            if (ViewCubeTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: heading 100 is 35.5 from 135.5 and 324.5 from -224.5, so 135.5 is used.
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - 35) < Math.Abs(attitude - (-325)) ? 35 : -325,
                    Math.Abs(bank - 120) < Math.Abs(bank - (-240)) ? 120 : -240,
                    Math.Abs(heading - 135.5) < Math.Abs(heading - (-224.5)) ? 135.5 : -224.5,
                    animationDuration);
            }
            else
            {
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    0,
                    Math.Abs(heading - 135) < Math.Abs(heading - (-225)) ? 135 : -225,
                    animationDuration);
            }
        }

        #endregion
    }
}
