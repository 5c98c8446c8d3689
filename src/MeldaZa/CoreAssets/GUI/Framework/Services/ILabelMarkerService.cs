/*
 * Places text labels in a configured model editor, either at one 3D position or along a segment
 * given by 2D or 3D end points; Clear removes them.
 */
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.Infrastructure.Data;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface ILabelMarkerService
    {
        Color ForegroundColor { get; set; }

        void Configure(IModelEditorControl newModelEditorControl, IDrawingResultsFactory newDrawingResultsFactory);

        void Mark(Point3D position, string text);

        /// <summary>
        /// Point is the Infrastructure.Data alias, so this overload takes model points, not WPF
        /// ones.
        /// </summary>
        void Mark(Point startPoint, Point endPoint, string text);

        void Mark(Point3D startPoint, Point3D endPoint, string text);

        void Clear();
    }
}
