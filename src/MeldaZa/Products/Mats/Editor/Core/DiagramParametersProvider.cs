/*
 * Picks the diagram image size and a label scale factor from whether hardware acceleration is
 * enabled on the background viewport. With acceleration it gives 1500×1500 and 1.4; without,
 * 900×900 and 0.9. The same pixel size is offered as a System.Drawing size and as a WPF size. The
 * flag is reread on every access, so the values follow the current setting.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
using System.Drawing;
using System.Windows;

namespace MeldaZa.Products.Mats.Editor.Core
{
    internal static class DiagramParametersProvider
    {
        public static System.Drawing.Size DrawingDiagramImageSize
        {
            get
            {
                if (!EditorHardwareAccelerationHelper.BackgroundViewport.IsHardwareAccelerationEnabled)
                {
                    return new System.Drawing.Size(900, 900);
                }
                return new System.Drawing.Size(1500, 1500);
            }
        }

        /// <summary>
        /// Same numbers as DrawingDiagramImageSize, but as a double-based WPF Size for WPF layout
        /// and rendering calls.
        /// </summary>
        public static System.Windows.Size DiagramImageSize
        {
            get
            {
                if (!EditorHardwareAccelerationHelper.BackgroundViewport.IsHardwareAccelerationEnabled)
                {
                    return new System.Windows.Size(900, 900);
                }
                return new System.Windows.Size(1500, 1500);
            }
        }

        public static double LabelsCoefficient
        {
            get
            {
                if (!EditorHardwareAccelerationHelper.BackgroundViewport.IsHardwareAccelerationEnabled)
                {
                    return 0.9;
                }
                return 1.4;
            }
        }
    }
}
