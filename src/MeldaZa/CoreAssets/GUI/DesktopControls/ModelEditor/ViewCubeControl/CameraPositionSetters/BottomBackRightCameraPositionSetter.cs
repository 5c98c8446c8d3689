/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation by feeding
 * target angles to the base class. For every angle that varies, two candidates 360 degrees apart
 * are compared, and the one nearer the camera's current value wins. With MainAxis z: attitude
 * -35/325, bank -60/300, heading -135.5/224.5. Otherwise: attitude 45/-315, bank 0 and heading
 * -45/315.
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
    internal sealed class BottomBackRightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal BottomBackRightCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Example for main axis z: bank 120 is 180 from -60 and 180 from 300, a tie, so the strict
        /// less-than picks 300. Bank 100 is 160 from -60 and 200 from 300, so -60 is used. In the
        /// other branch, heading 150 is 195 from -45 and 165 from 315, giving 315.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -35) < Math.Abs(mainAttitude - 325) ? -35 : 325,
                Math.Abs(mainBank - -60) < Math.Abs(mainBank - 300) ? -60 : 300,
                Math.Abs(mainHeading - -135.5) < Math.Abs(mainHeading - 224.5) ? -135.5 : 224.5,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(
                Math.Abs(mainAttitude - 45) < Math.Abs(mainAttitude - -315) ? 45 : -315,
                0,
                Math.Abs(mainHeading - -45) < Math.Abs(mainHeading - 315) ? -45 : 315,
                mainRect,
                animationDuration);
        }

        /// <summary>
        /// Uses the same pairs as the main camera, tested against the view cube camera's own stored
        /// angles, and passes on only the animation duration.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -35) < Math.Abs(attitude - 325) ? -35 : 325,
                Math.Abs(bank - -60) < Math.Abs(bank - 300) ? -60 : 300,
                Math.Abs(heading - -135.5) < Math.Abs(heading - 224.5) ? -135.5 : 224.5,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(Math.Abs(attitude - 45) < Math.Abs(attitude - -315) ? 45 : -315,
                0,
                Math.Abs(heading - -45) < Math.Abs(heading - 315) ? -45 : 315,
                animationDuration);
        }

        #endregion
    }
}
