/*
 * Turns the main camera and the view-cube camera to the front-left orientation, with each varying
 * angle taken from a pair 360 degrees apart, whichever is nearer the current value. Both overrides
 * cast their camera to SphericalCamera and read its angles. They then branch on MainAxis:
 * CameraAxis.X sets attitude, bank and heading, and other axes fix attitude and bank at 0 and vary
 * only heading. The main path passes mainRect on; the view-cube path passes only the duration.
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
    /// Carries no state; the cameras and other dependencies belong to CameraPositionSetterBase.
    /// </summary>
    internal sealed class FrontLeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Hands all five arguments unchanged to the base constructor.
        /// </summary>
        internal FrontLeftCameraPositionSetter(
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
        /// Works out the main camera's target angles and passes them, with mainRect and the
        /// duration, to the five-argument overload; the cast throws InvalidCastException for a
        /// camera that is not a SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // Each test is strict, so a tie such as bank -90 (180 from 90 and from -270) takes
            // -270.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: attitude 300, bank 0 and heading -250 give -315 (15 versus 255), 90 (90
                // versus 270) and -270 (20 versus 340).
                SetMainCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    Math.Abs(bank - 90) < Math.Abs(bank - (-270)) ? 90 : -270,
                    Math.Abs(heading - 90) < Math.Abs(heading - (-270)) ? 90 : -270,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Attitude and bank are fixed at 0 here, so only heading is chosen, from 135 and
                // -225.
                SetMainCameraPosition(
                    0,
                    0,
                    Math.Abs(heading - 135) < Math.Abs(heading - (-225)) ? 135 : -225,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Applies the same targets to the view-cube camera, using that camera's current angles and
        /// no bounds.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            var viewCubeSphericalCamera = (SphericalCamera)ViewCubeTargetPositionCamera;

            var attitude = viewCubeSphericalCamera.Attitude;
            var bank = viewCubeSphericalCamera.Bank;
            var heading = viewCubeSphericalCamera.Heading;
            if (ViewCubeTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    Math.Abs(bank - 90) < Math.Abs(bank - (-270)) ? 90 : -270,
                    Math.Abs(heading - 90) < Math.Abs(heading - (-270)) ? 90 : -270,
                    animationDuration);
            }
            else
            {
                // Example: heading 0 is 135 from 135 and 225 from -225, so 135.
                base.SetViewCubeCameraPosition(
                    0,
                    0,
                    Math.Abs(heading - 135) < Math.Abs(heading - (-225)) ? 135 : -225,
                    animationDuration);
            }
        }

        #endregion
    }
}
