/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation by handing
 * target angles to the base class's setters. Every varying angle is the nearer of two values a
 * full turn apart, compared with the camera's current value. With MainAxis z: attitude -35/325,
 * bank -120/240, heading -44.5/315.5. Otherwise: attitude -45/315, bank 0 and heading -45/315.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Ab3d.Cameras;
using MeldaZa.CoreAssets.GUI.DesktopControls.Utils;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.ViewCubeControl.CameraPositionSetters
{
    internal sealed class TopBackRightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal TopBackRightCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
                                                  Viewport3D mainViewport,
                                                  RadSlider mainScaleSlider,
                                                  CustomTargetPositionCamera viewCubeTargetPositionCamera,
                                                  LinearEquation equationForSlider)
             : base(mainTargetPositionCamera,
                    mainViewport,
                    mainScaleSlider,
                    viewCubeTargetPositionCamera,
                    equationForSlider)
        {
        }

        #endregion

        #region Overrides of CameraPositionSetterBase

        /// <summary>
        /// Example for main axis z: heading 135 is 179.5 from -44.5 and 180.5 from 315.5, so -44.5
        /// is used. Heading 136 flips the choice to 315.5 (180.5 against 179.5).
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -35) < Math.Abs(mainAttitude - 325) ? -35 : 325,
                Math.Abs(mainBank - -120) < Math.Abs(mainBank - 240) ? -120 : 240,
                Math.Abs(mainHeading - -44.5) < Math.Abs(mainHeading - 315.5) ? -44.5 : 315.5,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -45) < Math.Abs(mainAttitude - 315) ? -45 : 315,
                0,
                Math.Abs(mainHeading - -45) < Math.Abs(mainHeading - 315) ? -45 : 315,
                mainRect,
                animationDuration);
        }

        /// <summary>
        /// Gives the view cube camera the same pairs, tested against its own stored angles, and
        /// passes on only the animation duration.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;
            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -35) < Math.Abs(attitude - 325) ? -35 : 325,
                Math.Abs(bank - -120) < Math.Abs(bank - 240) ? -120 : 240,
                Math.Abs(heading - -44.5) < Math.Abs(heading - 315.5) ? -44.5 : 315.5,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(
                               Math.Abs(attitude - -45) < Math.Abs(attitude - 315) ? -45 : 315,
                0,
                Math.Abs(heading - -45) < Math.Abs(heading - 315) ? -45 : 315,
                animationDuration);
        }

        #endregion
    }
}
