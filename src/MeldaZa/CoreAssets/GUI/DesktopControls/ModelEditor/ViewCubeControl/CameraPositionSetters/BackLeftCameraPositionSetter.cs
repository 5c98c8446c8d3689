/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation through the
 * base class's setters. With MainAxis z, all three angles are set, each picked from a pair 360
 * degrees apart as the one nearer the camera's current angle. Otherwise attitude and bank are 0
 * and only heading is picked, from -135 and 225. Both methods use the same pairs, and each reads
 * its own camera.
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
    internal sealed class BackLeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal BackLeftCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Example for main axis z: heading 200 is 110 from 90 and 470 from -270, so 90 is used.
        /// Heading -100 is 190 from 90 and 170 from -270, so -270 is used. Bank follows the same
        /// 90/-270 pair.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -45) < Math.Abs(mainAttitude - 315) ? -45 : 315,
                Math.Abs(mainBank - 90) < Math.Abs(mainBank - -270) ? 90 : -270,
                Math.Abs(mainHeading - 90) < Math.Abs(mainHeading - -270) ? 90 : -270,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(0, 0, Math.Abs(mainHeading - -135) < Math.Abs(mainHeading - 225) ? -135 : 225, mainRect, animationDuration);
        }

        /// <summary>
        /// Reads the view cube camera's own attitude, bank and heading, so its choice can differ
        /// from the main camera's when the two hold different values. No bounding rect is passed
        /// for the view cube.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -45) < Math.Abs(attitude - 315) ? -45 : 315,
                Math.Abs(bank - 90) < Math.Abs(bank - -270) ? 90 : -270,
                Math.Abs(heading - 90) < Math.Abs(heading - -270) ? 90 : -270,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(0, 0, Math.Abs(heading - -135) < Math.Abs(heading - 225) ? -135 : 225, animationDuration);
        }

        #endregion
    }
}
