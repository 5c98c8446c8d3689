/*
 * Turns the main camera and the view-cube camera to a fixed corner orientation, with each angle
 * taken from a pair 360 degrees apart, whichever is nearer the current value. Both overrides cast
 * their camera to SphericalCamera, read its angles, and branch on MainAxis: CameraAxis.X sets all
 * three angles, and every other axis fixes bank at 0. Results go to the base overloads; only the
 * main-camera call also carries mainRect. The X branch mirrors the left-side corner with negated
 * bank and heading, so here the negative candidate comes first.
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
    /// Holds no state of its own; everything it uses lives in CameraPositionSetterBase.
    /// </summary>
    internal sealed class BottomFrontRightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Forwards its five arguments to the base constructor unchanged.
        /// </summary>
        internal BottomFrontRightCameraPositionSetter(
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
        /// Throws InvalidCastException at the cast if the main camera is not a SphericalCamera;
        /// otherwise it passes the chosen angles, mainRect and the duration to the five-argument
        /// overload.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // Since the negative candidate is listed first and the test is strict, ties go to the
            // positive one: bank 60 is 180 from both -120 and 240 and yields 240.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: bank 200 is 320 from -120 and 40 from 240, so 240; heading 0 is 135.5
                // from -135.5 and 224.5 from 224.5, so -135.5.
                SetMainCameraPosition(
                    Math.Abs(attitude - 35) < Math.Abs(attitude - (-325)) ? 35 : -325,
                    Math.Abs(bank - (-120)) < Math.Abs(bank - 240) ? -120 : 240,
                    Math.Abs(heading - (-135.5)) < Math.Abs(heading - 224.5) ? -135.5 : 224.5,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Bank is not read in this branch and is fixed at 0; heading picks the nearer of
                // 45 and -315.
                SetMainCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    0,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Uses the same choice as for the main camera, applied to the view-cube camera's own
        /// current angles and without bounds.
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
                    Math.Abs(bank - (-120)) < Math.Abs(bank - 240) ? -120 : 240,
                    Math.Abs(heading - (-135.5)) < Math.Abs(heading - 224.5) ? -135.5 : 224.5,
                    animationDuration);
            }
            else
            {
                // Example: attitude -250 is 295 from 45 and 65 from -315, so -315.
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - 45) < Math.Abs(attitude - (-315)) ? 45 : -315,
                    0,
                    Math.Abs(heading - 45) < Math.Abs(heading - (-315)) ? 45 : -315,
                    animationDuration);
            }
        }

        #endregion
    }
}
