/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation through the
 * base class's setters. Each angle that is not fixed is picked from a pair 360 degrees apart,
 * taking the member nearer the camera's current value. With MainAxis z, attitude comes from
 * -35/325, bank from 60/-300 and heading from 135.5/-224.5. Otherwise attitude comes from 45/-315,
 * bank is 0 and heading comes from a -135/225 pair.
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
    internal sealed class BottomBackLeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal BottomBackLeftCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Example for main axis z: heading -50 is 185.5 from 135.5 and 174.5 from -224.5, so
        /// -224.5 is used. Heading 0 is 135.5 and 224.5 away, so 135.5 is used. Bank 200 is 140
        /// from 60 and 500 from -300, giving 60.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -35) < Math.Abs(mainAttitude - 325) ? -35 : 325,
                Math.Abs(mainBank - 60) < Math.Abs(mainBank - -300) ? 60 : -300,
                Math.Abs(mainHeading - 135.5) < Math.Abs(mainHeading - -224.5) ? 135.5 : -224.5,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(
                Math.Abs(mainAttitude - 45) < Math.Abs(mainAttitude - -315) ? 45 : -315,
                0,
                Math.Abs(mainHeading - -135) < Math.Abs(mainHeading - 225) ? -135 : 225,
                mainRect,
                animationDuration);
        }

        /// <summary>
        /// Mirrors the main camera's choices for the view cube camera, reading that camera's own
        /// attitude, bank and heading so its targets stay near its stored values. No bounding rect
        /// is involved here, only the animation duration.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -35) < Math.Abs(attitude - 325) ? -35 : 325,
                Math.Abs(bank - 60) < Math.Abs(bank - -300) ? 60 : -300,
                Math.Abs(heading - 135.5) < Math.Abs(heading - -224.5) ? 135.5 : -224.5,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(Math.Abs(attitude - 45) < Math.Abs(attitude - -315) ? 45 : -315,
                0,
                Math.Abs(heading - -135.5) < Math.Abs(heading - 225) ? -135 : 225,
                animationDuration);
        }

        #endregion
    }
}
