using System.Collections.Generic;
using System.Windows.Media;
using GeometryUtilities;
using MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// Draws one point where the cursor snaps: in the key point colour and size when it snapped to
    /// a point of the model, else in the default ones. Marking again replaces the mark; null removes it.
    /// </summary>
    public class SnapPointsMarker : ISnapPointsMarker
    {
        private readonly IModelEditorControl modelEditorControl;
        private readonly IDrawingResultsFactory drawingResultsFactory;
        private IPointsDrawingResult marker;

        public SnapPointsMarker(IModelEditorControl modelEditorControl, IDrawingResultsFactory drawingResultsFactory)
        {
            this.modelEditorControl = modelEditorControl;
            this.drawingResultsFactory = drawingResultsFactory;
        }

        public Color DefaultSnapPointsColor { get; set; } = Colors.Black;

        public double DefaultSnapPointsSize { get; set; } = 4;

        public Color KeyPointSnapPointColor { get; set; } = Colors.Red;

        public double KeyPointSnapPointSize { get; set; } = 6;

        /// <summary>
        /// Height above the model at which the mark is drawn.
        /// </summary>
        public double SnapPointZOffset { get; set; }

        public virtual void Mark(Point3D? point) => Draw(point, false);

        public virtual void Mark(SnapResult snapResult) => Draw(snapResult?.Point, snapResult != null && snapResult.SnappingPerformed);

        public virtual void Mark(SegmentSnapResult segmentSnapResult) =>
            Draw(segmentSnapResult == null ? null : new Point3D(segmentSnapResult.Point.X, segmentSnapResult.Point.Y, 0), false);

        private void Draw(Point3D? point, bool isKeyPoint)
        {
            if (marker != null)
            {
                modelEditorControl.RemoveFromView(marker);
                marker = null;
            }

            if (point == null)
            {
                return;
            }

            marker = drawingResultsFactory.CreatePointsDrawingResult();
            marker.PointColor = isKeyPoint ? KeyPointSnapPointColor : DefaultSnapPointsColor;
            marker.PointSize = isKeyPoint ? KeyPointSnapPointSize : DefaultSnapPointsSize;
            marker.Points = new List<Point3D> { new Point3D(point.Value.X, point.Value.Y, point.Value.Z + SnapPointZOffset) };
            modelEditorControl.AddToView(marker);
        }
    }
}
