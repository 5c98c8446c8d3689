/*
 * Turns the main camera and the view-cube camera to the top-right orientation, with each varying
 * angle taken from a pair 360 degrees apart, whichever is nearer the current value. Each override
 * casts its camera to SphericalCamera and reads its own angles before branching on MainAxis.
 * CameraAxis.X fixes attitude at 0 and chooses bank from -90 or 270 and heading from -45 or 315.
 * Other axes fix bank and heading at 0 and choose attitude from -45 or 315. Only the main path
 * passes mainRect on.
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
    /// Keeps no state beyond what CameraPositionSetterBase holds.
    /// </summary>
    internal sealed class TopRightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Forwards its five arguments unchanged to the base constructor.
        /// </summary>
        internal TopRightCameraPositionSetter(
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
        /// Chooses the main camera's targets and calls the five-argument overload; the cast throws
        /// InvalidCastException if the camera is not a SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // Negative candidates are listed first and the tests are strict, so ties take the
            // positive value: heading 135 is 180 from -45 and from 315 and gives 315.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: bank 180 is 270 from -90 and 90 from 270, so 270.
                SetMainCameraPosition(
                    0,
                    Math.Abs(bank - (-90)) < Math.Abs(bank - 270) ? -90 : 270,
                    Math.Abs(heading - (-45)) < Math.Abs(heading - 315) ? -45 : 315,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Only attitude varies here; bank and heading are fixed at 0 and are not used.
                SetMainCameraPosition(                
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    0,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Applies the same targets to the view-cube camera using its own current angles, passing
        /// only the duration to the base overload.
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
                    0,
                    Math.Abs(bank - (-90)) < Math.Abs(bank - 270) ? -90 : 270,
                    Math.Abs(heading - (-45)) < Math.Abs(heading - 315) ? -45 : 315,
                    animationDuration);
            }
            else
            {
                // Example: attitude 0 is 45 from -45 and 315 from 315, so -45.
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    0,
                    animationDuration);
            }
        }

        #endregion
    }
}
