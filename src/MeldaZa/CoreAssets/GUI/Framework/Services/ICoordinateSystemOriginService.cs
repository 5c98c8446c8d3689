using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface ICoordinateSystemOriginService
    {
        void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory);

        void Show();

        void Hide();
    }
}
