/*
 * Bundles contour drawing data, an analytical model and a selected item for displaying contours.
 * CopyFrom copies all three references from another context, and a null source sets all three to
 * null.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.GUI.Framework.Model;

namespace MeldaZa.Products.Mats.Editor.API
{
    internal sealed class ContoursContext : IContoursContext
    {
        public ContoursDrawingData Data { get; set; }

        public AnalyticalModel AnalyticalModel { get; set; }

        public object SelectedItem { get; set; }

        public void CopyFrom(IContoursContext other)
        {
            Data = other?.Data;
            SelectedItem = other?.SelectedItem;
            AnalyticalModel = other?.AnalyticalModel;
        }
    }
}
