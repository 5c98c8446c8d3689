/*
 * Draws a point marker from the corners of a square centred on a position, scaled so it keeps a
 * fixed size on screen. It overrides three base members: one creates a multiline result in the
 * current marker colour, one fills its points for a position, and one recolours an existing
 * result.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// Shows a basic marker in current model editor with square symbol on a fixed position at any time.
    /// </summary>
    public sealed class BasicMarkerService : MarkerServiceBase<IMultilineDrawingResult>, IMarkerService, IBasicMarkerService
    {
        /// <summary>
        /// Side length passed to the scaling helper; the scaled value is halved below to get the
        /// offset from the centre to each corner.
        /// </summary>
        private const double ConstBasicMarkerDefaultSideLength = 7.5;

        public BasicMarkerService()
        {
            MarkerColor = Colors.Navy;
        }

        protected override IMultilineDrawingResult CreateDrawingResult()
        {
            var result = DrawingResultsFactory.CreateMultilineDrawingResult();
            result.LineColor = MarkerColor;
            return result;
        }

        protected override void CreateMarker(IMultilineDrawingResult drawingResult, Point3D position)
        {
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{63430BF5-6D59-46A8-A1E8-65271C59C641}");

            var l = VisualToScreenHelper.ScaleRadiusToRemainFixedSizeOnscreen(ModelEditorControl, drawingResult, position, ConstBasicMarkerDefaultSideLength);
            // A null size means no scale could be worked out; the result then keeps whatever
            // points it already had.
            if (l is null)
            {
                return;
            }
            var length = l.Value / 2;

            var collection = new List<Point3D>();
            // The four corners are ordered as the ends of the square's two diagonals, all at Z
            // 0.1: a centre (10, 10) with scaled side 7.5 gives half 3.75, so (6.25, 6.25),
            // (13.75, 13.75), (13.75, 6.25), (6.25, 13.75).
            _ = collection.Add(position.X - length, position.Y - length, 0.1);
            _ = collection.Add(position.X + length, position.Y + length, 0.1);
            _ = collection.Add(position.X + length, position.Y - length, 0.1);
            _ = collection.Add(position.X - length, position.Y + length, 0.1);

            drawingResult.Positions = collection;
        }


        protected override void UpdateMarkerColor(IMultilineDrawingResult marker)
        {
            ValidationHelper.IsNotNull(marker, nameof(marker), Component.GUIFramework, "{3123820A-C7ED-41D1-A74A-C8AB6EA5F832}");

            marker.LineColor = MarkerColor;
        }

    }
}
