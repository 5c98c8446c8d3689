/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation by giving the
 * base class's setters target attitude, bank and heading. Each non-fixed target is the nearer of
 * two angles 360 degrees apart, measured from the camera's current value. With MainAxis z,
 * attitude picks from -135/225, bank from 180/-180 and heading is 0. Otherwise attitude picks from
 * 45/-315, bank is 0 and heading picks from -90/270.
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
    internal sealed class BottomBackCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal BottomBackCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Example with main axis z: attitude 0 is 135 from -135 and 225 from 225, so -135 is used.
        /// Attitude 60 is 195 and 165 away, so 225 is used. In the other branch, attitude 0 is 45
        /// from 45 and 315 from -315, giving 45.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -135) < Math.Abs(mainAttitude - 225) ? -135 : 225,
                Math.Abs(mainBank - 180) < Math.Abs(mainBank - -180) ? 180 : -180,
                0,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(
                Math.Abs(mainAttitude - 45) < Math.Abs(mainAttitude - -315) ? 45 : -315,
                0,
                Math.Abs(mainHeading - -90) < Math.Abs(mainHeading - 270) ? -90 : 270,
                mainRect,
                animationDuration);
        }

        /// <summary>
        /// Applies the same pairs to the view cube camera, compared against that camera's own
        /// angles, so each camera's targets stay near its own stored values. Only the duration is
        /// passed on.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(Math.Abs(attitude - -135) < Math.Abs(attitude - 225) ? -135 : 225,
                Math.Abs(bank - 180) < Math.Abs(bank - -180) ? 180 : -180,
                0,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(Math.Abs(attitude - 45) < Math.Abs(attitude - -315) ? 45 : -315,
                0,
                Math.Abs(heading - -90) < Math.Abs(heading - 270) ? -90 : 270,
                animationDuration);
        }

        #endregion
    }
}
