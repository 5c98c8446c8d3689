/*
 * Turns the main camera and the view-cube camera to the front-right orientation, with each varying
 * angle taken from a pair 360 degrees apart, whichever is nearer the current value. Each override
 * casts its camera to SphericalCamera, reads its angles and branches on MainAxis. CameraAxis.X
 * sets attitude, bank and heading, with bank and heading mirroring the front-left case. Other axes
 * fix attitude and bank at 0 and choose only heading. The main-camera call also passes mainRect,
 * and the view-cube call passes only the duration.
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
    /// No fields of its own; state lives in CameraPositionSetterBase.
    /// </summary>
    internal sealed class FrontRightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Forwards its arguments unchanged to the base constructor.
        /// </summary>
        internal FrontRightCameraPositionSetter(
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
        /// Chooses the main camera's target angles from its current ones and calls the
        /// five-argument overload; the cast throws InvalidCastException if the camera is not a
        /// SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // With the negative candidate listed first and a strict test, ties go to the positive
            // value: bank 90 is 180 from both -90 and 270 and yields 270.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: heading 150 is 240 from -90 and 120 from 270, so 270; bank -10 is 80
                // from -90 and 280 from 270, so -90.
                SetMainCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    Math.Abs(bank - (-90)) < Math.Abs(bank - 270) ? -90 : 270,
                    Math.Abs(heading - (-90)) < Math.Abs(heading - 270) ? -90 : 270,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Only heading varies in this branch: heading 200 is 155 from 45 and 515 from
                // -315, so 45.
                SetMainCameraPosition(
                    0,
                    0,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Applies the same rule to the view-cube camera's own angles and passes only the duration
        /// on.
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
                    Math.Abs(bank - (-90)) < Math.Abs(bank - 270) ? -90 : 270,
                    Math.Abs(heading - (-90)) < Math.Abs(heading - 270) ? -90 : 270,
                    animationDuration);
            }
            else
            {
                // Example: heading -200 is 245 from 45 and 115 from -315, so -315.
                base.SetViewCubeCameraPosition(
                    0,
                    0,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    animationDuration);
            }
        }

        #endregion
    }
}
