/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation through the
 * base class's setters. Attitude is 0 in every branch. With MainAxis z, bank and heading are each
 * picked from 90/-270; otherwise bank is 0 and heading is picked from 180/-180. Each pick takes
 * whichever candidate lies nearer the camera's current value, so the target stays close to that
 * value.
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
    internal sealed class LeftCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal LeftCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Attitude is not read, since it is always set to 0. In the non-z branch, heading 0 is 180
        /// from both 180 and -180, and the strict less-than then picks -180. Heading 10 picks 180
        /// (170 against 190).
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            // Bank compares 90 with -270, 360 degrees apart like the heading. Example: bank 10 gives
            // distances 80 and 280, so 90 is used.
            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                    0,
                    Math.Abs(mainBank - 90) < Math.Abs(mainBank - -270) ? 90 : -270,
                    Math.Abs(mainHeading - 90) < Math.Abs(mainHeading - -270) ? 90 : -270,
                    mainRect,
                    animationDuration);
            else
                SetMainCameraPosition(0, 0, Math.Abs(mainHeading - 180) < Math.Abs(mainHeading - -180) ? 180 : -180, mainRect, animationDuration);
        }

        /// <summary>
        /// Makes the same choices for the view cube camera, measured from that camera's own bank
        /// and heading. Attitude is fixed at 0 here too.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(0,
                Math.Abs(bank - 90) < Math.Abs(bank - -270) ? 90 : -270,
                Math.Abs(heading - 90) < Math.Abs(heading - -270) ? 90 : -270,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(0, 0, Math.Abs(heading - 180) < Math.Abs(heading - -180) ? 180 : -180, animationDuration);
        }

        #endregion
    }
}
