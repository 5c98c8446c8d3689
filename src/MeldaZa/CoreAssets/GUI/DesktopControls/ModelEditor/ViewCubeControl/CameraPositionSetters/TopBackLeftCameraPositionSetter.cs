/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation through the
 * base class. With MainAxis z, attitude comes from -35/325, bank from 120/-240 and heading from
 * 44.5/-315.5. Otherwise attitude comes from -45/315, bank is 0 and heading comes from -135/225.
 * Each pair is one full turn apart, and the candidate nearer the camera's current value is used.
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
    internal sealed class TopBackLeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal TopBackLeftCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Example for main axis z: bank -100 is 220 from 120 and 140 from -240, so -240 is used.
        /// Heading 0 is 44.5 and 315.5 away, so 44.5 is used.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -35) < Math.Abs(mainAttitude - 325) ? -35 : 325,
                Math.Abs(mainBank - 120) < Math.Abs(mainBank - -240) ? 120 : -240,
                Math.Abs(mainHeading - 44.5) < Math.Abs(mainHeading - -315.5) ? 44.5 : -315.5,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -45) < Math.Abs(mainAttitude - 315) ? -45 : 315,
                0,
                Math.Abs(mainHeading - -135) < Math.Abs(mainHeading - 225) ? -135 : 225,
                mainRect,
                animationDuration);
        }

        /// <summary>
        /// Evaluates the same pairs against the view cube camera's own attitude, bank and heading,
        /// so its picks follow its own stored angles rather than the main camera's.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;
            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -35) < Math.Abs(attitude - 325) ? -35 : 325,
                Math.Abs(bank - 120) < Math.Abs(bank - -240) ? 120 : -240,
                Math.Abs(heading - 44.5) < Math.Abs(heading - -315.5) ? 44.5 : -315.5,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -45) < Math.Abs(attitude - 315) ? -45 : 315,
                0,
                Math.Abs(heading - -135) < Math.Abs(heading - 225) ? -135 : 225,
                animationDuration);
        }

        #endregion
    }
}
