/*
 * Turns the main camera and the view-cube camera to the top-front-left corner, with each varying
 * angle taken from a pair 360 degrees apart, whichever is nearer the current value. Both overrides
 * cast their camera to SphericalCamera, read its angles and branch on MainAxis. CameraAxis.X sets
 * all three angles, using 35 or -325 for attitude, 60 or -300 for bank and 44.5 or -315.5 for
 * heading. Other axes fix bank at 0 and set attitude to -45 or 315 and heading to 135 or -225.
 * Only the main path passes mainRect to the base.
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
    /// Keeps no fields; its dependencies are owned by CameraPositionSetterBase.
    /// </summary>
    internal sealed class TopFrontLeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructor

        /// <summary>
        /// Passes the five arguments unchanged to the base constructor.
        /// </summary>
        internal TopFrontLeftCameraPositionSetter(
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
        /// Derives the main camera's targets from its current angles and calls the five-argument
        /// overload; the cast throws InvalidCastException if the camera is not a SphericalCamera.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            var mainSphericalCamera = (SphericalCamera)MainTargetPositionCamera;

            var attitude = mainSphericalCamera.Attitude;
            var bank = mainSphericalCamera.Bank;
            var heading = mainSphericalCamera.Heading;
            // Strict comparisons send ties to the second candidate: bank -120 is 180 from both 60
            // and -300 and gives -300.
            if (MainTargetPositionCamera.MainAxis == CameraAxis.X)
            {
                // Example: attitude 0, bank 250 and heading -300 give 35 (35 versus 325), 60 (190
                // versus 550) and -315.5 (15.5 versus 344).
                SetMainCameraPosition(
                    Math.Abs(attitude - 35) < Math.Abs(attitude - (-325)) ? 35 : -325,
                    Math.Abs(bank - 60) < Math.Abs(bank - (-300)) ? 60 : -300,
                    Math.Abs(heading - 44.5) < Math.Abs(heading - (-315.5)) ? 44.5 : -315.5,
                    mainRect,
                    animationDuration);
            }
            else
            {
                // Bank is fixed at 0 and is not used in this branch.
                SetMainCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 135) < Math.Abs(heading - (-225)) ? 135 : -225,
                    mainRect,
                    animationDuration);
            }
        }
        /// <summary>
        /// Uses the same targets for the view-cube camera, read from its own angles, with only the
        /// duration passed on.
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
                    Math.Abs(bank - 60) < Math.Abs(bank - (-300)) ? 60 : -300,
                    Math.Abs(heading - 44.5) < Math.Abs(heading - (-315.5)) ? 44.5 : -315.5,
                    animationDuration);
            }
            else
            {
                // Example: attitude 100 is 145 from -45 and 215 from 315, so -45.
                base.SetViewCubeCameraPosition(
                    Math.Abs(attitude - (-45)) < Math.Abs(attitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(heading - 135) < Math.Abs(heading - (-225)) ? 135 : -225,
                    animationDuration);
            }
        }

        #endregion
    }
}
