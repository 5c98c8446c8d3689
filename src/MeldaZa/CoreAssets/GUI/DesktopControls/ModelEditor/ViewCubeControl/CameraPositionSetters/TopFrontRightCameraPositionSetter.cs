/*
 * Turns the main camera and the view-cube camera to the top-front-right corner, with each varying
 * angle taken from a pair 360 degrees apart, whichever is nearer the current value. Each override
 * casts its camera to SphericalCamera, reads its angles and branches on MainAxis. CameraAxis.X
 * mirrors the top-front-left corner with negated bank and heading, listing the negative candidate
 * first. Other axes fix bank at 0 and set attitude to -45 or 315 and heading to 45 or -315. Only
 * the main-camera call includes mainRect.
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
    /// No state of its own; everything is held by CameraPositionSetterBase.
    /// </summary>
    internal sealed class TopFrontRightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Forwards its arguments unchanged to the base constructor.
        /// </summary>
        internal TopFrontRightCameraPositionSetter(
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
        /// Computes the main camera's target angles and hands them, with mainRect and the duration,
        /// to the five-argument overload; the cast throws InvalidCastException for a camera that is
        /// not a SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // With the negative candidate first and a strict test, ties go to the positive value:
            // bank 120 is 180 from -60 and from 300 and yields 300.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: heading 200 is 244.5 from -44.5 and 115.5 from 315.5, so 315.5; bank 0
                // is 60 from -60 and 300 from 300, so -60.
                SetMainCameraPosition(
                    Math.Abs(attitude - 35) < Math.Abs(attitude - (-325)) ? 35 : -325,
                    Math.Abs(bank - (-60)) < Math.Abs(bank - 300) ? -60 : 300,
                    Math.Abs(heading - (-44.5)) < Math.Abs(heading - 315.5) ? -44.5 : 315.5,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Bank is fixed at 0 and is not used here.
                SetMainCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Applies the same targets to the view-cube camera's own current angles and passes only
        /// the duration.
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
                    Math.Abs(attitude - 35) < Math.Abs(attitude - (-325)) ? 35 : -325,
                    Math.Abs(bank - (-60)) < Math.Abs(bank - 300) ? -60 : 300,
                    Math.Abs(heading - (-44.5)) < Math.Abs(heading - 315.5) ? -44.5 : 315.5,
                    animationDuration);
            }
            else
            {
                // Example: heading -100 is 145 from 45 and 215 from -315, so 45.
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    animationDuration);
            }
        }

        #endregion
    }
}
