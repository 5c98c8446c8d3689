/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation by passing
 * target angles to the base class. Every varying angle is chosen between two values 360 degrees
 * apart, whichever lies nearer the camera's current value. With MainAxis z, attitude uses -45/315,
 * bank -90/270 and heading -90/270. Otherwise attitude and bank are 0 and heading uses -45/315.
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
    internal sealed class BackRightCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal BackRightCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Example for the non-z axis: heading 150 is 195 from -45 and 165 from 315, so 315 is
        /// used. A value exactly between the pair, such as heading 135, also yields 315 because the
        /// test is a strict less-than.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainBank = MainTargetPositionCamera.Bank;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(
                Math.Abs(mainAttitude - -45) < Math.Abs(mainAttitude - 315) ? -45 : 315,
                Math.Abs(mainBank - -90) < Math.Abs(mainBank - 270) ? -90 : 270,
                Math.Abs(mainHeading - -90) < Math.Abs(mainHeading - 270) ? -90 : 270,
                mainRect,
                animationDuration);
            else
                SetMainCameraPosition(0, 0, Math.Abs(mainHeading - -45) < Math.Abs(mainHeading - 315) ? -45 : 315, mainRect, animationDuration);
        }

        /// <summary>
        /// Uses the same pairs as the main camera, evaluated against the view cube camera's own
        /// current angles. The main camera also receives mainRect; this call passes only the
        /// duration.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double bank = ViewCubeTargetPositionCamera.Bank;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -45) < Math.Abs(attitude - 315) ? -45 : 315,
                Math.Abs(bank - -90) < Math.Abs(bank - 270) ? -90 : 270,
                Math.Abs(heading - -90) < Math.Abs(heading - 270) ? -90 : 270,
                animationDuration);
            else
                base.SetViewCubeCameraPosition(0, 0, Math.Abs(heading - -45) < Math.Abs(heading - 315) ? -45 : 315, animationDuration);
        }

        #endregion
    }
}
