/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation by handing
 * target attitude, bank and heading to the base class's setters. Each varying target is one of two
 * angles a full turn (360 degrees) apart, and the one nearer the camera's current value is used,
 * so the target stays close to where that camera already is. Which set of angles applies depends
 * on whether the camera's MainAxis is z.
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
    internal sealed class BackCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal BackCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// For main axis z, heading is fixed at 0 and attitude and bank are chosen; otherwise only
        /// heading varies. Example: attitude 100 is 190 from -90 and 170 from 270, so 270 is used.
        /// Strict less-than means a tie, as at attitude 90 or bank 0, picks the second value (270
        /// or -180).
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -90) < Math.Abs(mainAttitude - 270) ? -90 : 270,
                Math.Abs(mainBank - 180) < Math.Abs(mainBank - -180) ? 180 : -180,
                0,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(
                0,
                0,
                Math.Abs(mainHeading - -90) < Math.Abs(mainHeading - 270) ? -90 : 270,
                mainRect,
                animationDuration);
        }

        /// <summary>
        /// Repeats the main camera's choice on the view cube camera but reads that camera's own
        /// angles, so the two cameras can land on different but equivalent values.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -90) < Math.Abs(attitude - 270) ? -90 : 270,
                Math.Abs(bank - 180) < Math.Abs(bank - -180) ? 180 : -180,
                0,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(0, 0, Math.Abs(heading - -90) < Math.Abs(heading - 270) ? -90 : 270, animationDuration);
        }

        #endregion
    }
}
