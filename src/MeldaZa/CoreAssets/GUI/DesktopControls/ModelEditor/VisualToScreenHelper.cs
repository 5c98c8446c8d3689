using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    public static class VisualToScreenHelper
    {
        /// <summary>
        /// The model length that shows as <paramref name="screenLength"/> pixels at the current zoom,
        /// so a drawing of that size keeps its size on screen; null when the view has no size yet.
        /// </summary>
        public static double? ScaleRadiusToRemainFixedSizeOnscreen(IModelEditorControl modelEditorControl, IDrawingResult drawingResult, Point3D position, double screenLength)
        {
            return modelEditorControl?.CalculateViewScale() * screenLength;
        }
    }
}
