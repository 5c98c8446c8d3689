/*
 * Implements the drawing triangulation interface by handing each request straight to the static
 * VisualMeshTriangulator. It keeps no fields of its own, so every call depends only on its
 * arguments.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data.VisualElements;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data.VisualElements.OpeningCut;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor.Drawing
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Triangulator")]
    public sealed class DefaultDrawingTriangulator : IDrawingTriangulator
    {
        #region Implementation of IDrawingTriangulator

        /// <summary>
        /// Passes the polygon list and offset on unchanged and returns that call's triangle list as
        /// it comes. Handling of empty or null input is left entirely to VisualMeshTriangulator.
        /// </summary>
        public IReadOnlyList<SystemTriangleData> Triangulate(
            IReadOnlyList<PolygonDrawingData> polygonsDrawingData,
            double offset)
        {
            return VisualMeshTriangulator.Triangulate(polygonsDrawingData, offset);
        }

        #endregion
    }
}
