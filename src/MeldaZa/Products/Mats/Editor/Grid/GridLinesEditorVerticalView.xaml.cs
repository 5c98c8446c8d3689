/*
 * Registers the vertical grid-lines table view type under the vertical view interface, adding no
 * behaviour of its own.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.Editor.Grid
{
    internal sealed class GridLinesEditorVerticalView : GridLinesEditorView, IGridLinesEditorVerticalView
    {
        public GridLinesEditorVerticalView()
        {
        }
    }
}
