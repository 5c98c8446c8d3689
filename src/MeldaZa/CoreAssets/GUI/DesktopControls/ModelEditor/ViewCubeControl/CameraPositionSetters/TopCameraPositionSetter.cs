/*
 * Sets the main camera and the view cube camera to this setter's fixed orientation through the
 * base class's setters. With MainAxis z, every angle is 0 and nothing is compared. Otherwise bank
 * is 0, attitude is picked from -90/270 and heading from 90/-270, taking whichever candidate lies
 * nearer the camera's current value.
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
    internal sealed class TopCameraPositionSetter : CameraPositionSetterBase
    {
        #region Constructors and Destructor

        internal TopCameraPositionSetter(CustomTargetPositionCamera mainTargetPositionCamera,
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
        /// Bank is never read because it is always set to 0. Example on the non-z axis: attitude 80
        /// is 170 from -90 and 190 from 270, so -90 is used. Heading -100 is 190 from 90 and 170
        /// from -270, so -270 is used.
        /// </summary>
        internal override void SetMainCameraPosition(Rect3D mainRect, Duration animationDuration)
        {
            double mainAttitude = MainTargetPositionCamera.Attitude;
            double mainHeading = MainTargetPositionCamera.Heading;

            if (MainTargetPositionCamera.MainAxis == Axis.z)
                SetMainCameraPosition(0, 0, 0, mainRect, animationDuration);
            else
                SetMainCameraPosition(
                    Math.Abs(mainAttitude - -90) < Math.Abs(mainAttitude - 270) ? -90 : 270,
                    0,
                    Math.Abs(mainHeading - 90) < Math.Abs(mainHeading - -270) ? 90 : -270,
                    mainRect,
                    animationDuration);
        }

        /// <summary>
        /// Applies the same rule to the view cube camera, using its own attitude and heading and no
        /// bounding rect.
        /// </summary>
        internal override void SetViewCubeCameraPosition(Duration animationDuration)
        {
            double attitude = ViewCubeTargetPositionCamera.Attitude;
            double heading = ViewCubeTargetPositionCamera.Heading;

            if (ViewCubeTargetPositionCamera.MainAxis == Axis.z)
                base.SetViewCubeCameraPosition(0, 0, 0, animationDuration);
            else
                base.SetViewCubeCameraPosition(
                Math.Abs(attitude - -90) < Math.Abs(attitude - 270) ? -90 : 270,
                0,
                Math.Abs(heading - 90) < Math.Abs(heading - -270) ? 90 : -270,
                animationDuration);
        }

        #endregion
    }
}
