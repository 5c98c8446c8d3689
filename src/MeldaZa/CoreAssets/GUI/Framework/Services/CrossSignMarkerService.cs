/*
 * Draws a black cross with no center gap at each marker position and rescales it so it keeps a
 * fixed size on screen. The base class holds the marker list, the configuration and the camera
 * subscription. This class supplies the three hooks the base class calls: creating a cross,
 * positioning and scaling it, and recoloring it.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Windows.Media;

    using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
    using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
    using MeldaZa.CoreAssets.Geometry.Helpers;
    using MeldaZa.CoreAssets.Infrastructure.Data;
    using MeldaZa.CoreAssets.Infrastructure.Exceptions;
    using MeldaZa.CoreAssets.Infrastructure.Helpers;

    public sealed class CrossSignMarkerService : MarkerServiceBase<ICrossIndicatorDrawingResult>, ICrossSignMarkerService
    {
        private const double ConstCrossSegmentDefaultLength = 2.0;

        private const double ConstCrossDefaultThickness = 1.0;

        public CrossSignMarkerService()
        {
            // Replaces the base class default of navy. No markers exist yet, so the recolor loop
            // in the setter has nothing to update.
            this.MarkerColor = Colors.Black;
        }

        /// <summary>
        /// Called by the base AddMarker before the result is added to the view; it takes the
        /// current MarkerColor at that moment.
        /// </summary>
        protected override ICrossIndicatorDrawingResult CreateDrawingResult()
        {
            var drawingResult = this.DrawingResultsFactory.CreateCrossIndicatorDrawingResult();

            drawingResult.LineColor = this.MarkerColor;
            drawingResult.GapInCenter = false;
            drawingResult.CrossSegmentDefaultLength = ConstCrossSegmentDefaultLength;
            drawingResult.LineThickness = ConstCrossDefaultThickness;

            return drawingResult;
        }

        protected override void CreateMarker(ICrossIndicatorDrawingResult drawingResult, Point3D position)
        {
            ValidationHelper.IsNotNull(drawingResult, nameof(drawingResult), Component.GUIFramework, "{07A1AAFA-10DD-4219-B448-70A8CB42CB35}");
            // The cross is always drawn at z = 0.021, whatever z the position carries.
            drawingResult.CenterPoint = PointsConverter.SetZ(position, 0.021);
            // The scale is measured at the given position for 2 screen units. When no value comes
            // back, the previous Scale is kept.
            var pixelWidthInWorldUnit = VisualToScreenHelper.ScaleRadiusToRemainFixedSizeOnscreen(this.ModelEditorControl, drawingResult, position, 2.0);

            if (pixelWidthInWorldUnit.HasValue)
            {
                drawingResult.Scale = pixelWidthInWorldUnit.Value;
            }
        }

        protected override void UpdateMarkerColor(ICrossIndicatorDrawingResult marker)
        {
            ValidationHelper.IsNotNull(marker, nameof(marker), Component.GUIFramework, "{DF1A3E73-3947-4199-B174-D489191E1328}");
            // Called by the base class for each stored marker when MarkerColor changes.
            marker.LineColor = this.MarkerColor;
        }
    }
}
