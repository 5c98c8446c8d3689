/*
 * Turns the main camera and the view-cube camera to the top-left orientation, with each varying
 * angle taken from a pair 360 degrees apart, whichever is nearer the current value. For
 * CameraAxis.X, attitude is 0 and bank and heading are chosen. Other axes fix bank at 0 and choose
 * attitude and a heading of 180 or -180. The main path reads all angles from the main camera. The
 * view-cube path reads attitude from the main camera but bank and heading from the view-cube
 * camera, and only the main path passes mainRect on.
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
    /// Adds no fields; dependencies are stored by CameraPositionSetterBase.
    /// </summary>
    internal sealed class TopLeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Passes all five arguments unchanged to the base constructor.
        /// </summary>
        internal TopLeftCameraPositionSetter(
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
        /// Reads every angle from the main camera and passes the result to the five-argument
        /// overload; the cast throws InvalidCastException if the camera is not a SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // Strict tests give ties to the second candidate: bank -90 is 180 from both 90 and
            // -270 and yields -270.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: heading -200 is 245 from 45 and 115 from -315, so -315.
                SetMainCameraPosition(
                    0,
                    Math.Abs(bank - 90) < Math.Abs(bank - (-270)) ? 90 : -270,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Heading 180 and -180 differ by 360, so positive current headings give 180,
                // negative ones give -180, and 0 (a tie) gives -180.
                SetMainCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 180) < Math.Abs(heading - (-180)) ? 180 : -180,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Both casts throw InvalidCastException if their camera is not a SphericalCamera; both are
        /// needed because the angles come from two different cameras.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;
            var viewCubeSphericalCamera = (SphericalCamera)ViewCubeTargetPositionCamera;

            // Attitude is taken from the main camera, while bank and heading come from the
            // view-cube camera being moved.
            var attitude = mainSphericalCamera.Attitude;
            var bank = viewCubeSphericalCamera.Bank;
            var heading = viewCubeSphericalCamera.Heading;
            if (ViewCubeTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                base.SetViewCubeCameraPosition(
                    0,
                    Math.Abs(bank - 90) < Math.Abs(bank - (-270)) ? 90 : -270,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    animationDuration);
            }
            else
            {
                // Example: a main-camera attitude of 200 is 245 from -45 and 115 from 315, so 315.
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 180) < Math.Abs(heading - (-180)) ? 180 : -180,
                    animationDuration);
            }
        }

        #endregion
    }
}
