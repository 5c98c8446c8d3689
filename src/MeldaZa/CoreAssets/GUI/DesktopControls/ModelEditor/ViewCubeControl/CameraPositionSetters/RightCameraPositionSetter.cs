/*
 * Turns the main camera and the view-cube camera to the right-side orientation. Each override
 * takes its current bank and heading from the other camera: the main path reads the view-cube
 * camera, and the view-cube path reads the main camera. For CameraAxis.X, bank and heading each
 * become whichever of -90 and 270 is nearer the value read, and attitude is 0. For any other axis,
 * all three angles are 0 and the values read are unused. Only the main path passes mainRect to its
 * base overload.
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
    /// Holds nothing beyond what CameraPositionSetterBase keeps.
    /// </summary>
    internal sealed class RightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Passes its five arguments unchanged to the base constructor.
        /// </summary>
        internal RightCameraPositionSetter(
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
        /// Reads bank and heading from ViewCubeTargetPositionCamera, although the branch tests the
        /// main camera's MainAxis and the result moves the main camera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var viewCubeSphericalCamera = (SphericalCamera)ViewCubeTargetPositionCamera;
            var bank = viewCubeSphericalCamera.Bank;
            var heading = viewCubeSphericalCamera.Heading;

            // The test is strict, so a tie at 90 (180 from both -90 and 270) gives 270.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: bank 100 read from the view-cube camera is 190 from -90 and 170 from
                // 270, so 270.
                SetMainCameraPosition(
                    0,
                    Math.Abs(bank - (-90)) < Math.Abs(bank - 270) ? -90 : 270,
                    Math.Abs(heading - (-90)) < Math.Abs(heading - 270) ? -90 : 270,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Other axes get a fixed orientation of 0, 0, 0 regardless of the current angles.
                SetMainCameraPosition(                
                    0,
                    0,
                    0,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Mirrors the main path: it reads bank and heading from MainTargetPositionCamera, but it
        /// branches on the view-cube camera's MainAxis and moves the view-cube camera.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: heading -30 read from the main camera is 60 from -90 and 300 from 270,
                // so -90.
                base.SetViewCubeCameraPosition(
                    0,
                    Math.Abs(bank - (-90)) < Math.Abs(bank - 270) ? -90 : 270,
                    Math.Abs(heading - (-90)) < Math.Abs(heading - 270) ? -90 : 270,
                    animationDuration);
            }
            else
            {
                base.SetViewCubeCameraPosition(
                    0,
                    0,
                    0,
                    animationDuration);
            }
        }

        #endregion
    }
}
