/*
 * Shows or hides the coordinate origin mark; Configure supplies the editor control and drawing
 * results factory.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface ICoordinateSystemOriginService
    {
        void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory);

        void Show();

        void Hide();
    }
}
