/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation by passing
 * target angles to the base class. Attitude is picked from -45/315 on both axes. With MainAxis z,
 * bank is picked from 180/-180 and heading is 0; otherwise bank is 0 and heading is picked from
 * -90/270. Every pick takes the candidate nearer the camera's current value, the two candidates
 * being one full turn apart.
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
    internal sealed class TopBackCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal TopBackCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Example: attitude 120 is 165 from -45 and 195 from 315, so -45 is used. Attitude 150 is
        /// 195 and 165 away, so 315 is used. Bank 0 ties between 180 and -180 and gets -180.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)

                SetMainCameraPosition(
                    Math.Abs(mainAttitude - -45) < Math.Abs(mainAttitude - 315) ? -45 : 315,
                    Math.Abs(mainBank - 180) < Math.Abs(mainBank - -180) ? 180 : -180,
                    0,
                    mainRect,
                    animationDuration);
            else
                SetMainCameraPosition(
                    Math.Abs(mainAttitude - -45) < Math.Abs(mainAttitude - 315) ? -45 : 315,
                    0,
                    Math.Abs(mainHeading - -90) < Math.Abs(mainHeading - 270) ? -90 : 270,
                    mainRect,
                    animationDuration);
        }

        /// <summary>
        /// Repeats the same pairs against the view cube camera's own angles. Only the duration is
        /// passed, with no bounding rect.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -45) < Math.Abs(attitude - 315) ? -45 : 315,
                Math.Abs(bank - 180) < Math.Abs(bank - -180) ? 180 : -180,
                0,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -45) < Math.Abs(attitude - 315) ? -45 : 315,
                0,
                Math.Abs(heading - -90) < Math.Abs(heading - 270) ? -90 : 270,
                animationDuration);
        }

        #endregion
    }
}
