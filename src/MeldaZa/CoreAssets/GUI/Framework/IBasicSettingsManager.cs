/*
 * Every setting is read-only: a Color, a double size or thickness, one bool and one int, used to
 * draw grid lines, annotations, nodes, shapes, linear objects, snap markers and the figures of the
 * drawing tools.
 */
using System.Windows.Media;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// The colours and sizes the model editor draws with.
    /// </summary>
    public interface IBasicSettingsManager
    {
        /// <summary>
        /// The interface has only getters, so it offers no way to change a setting or to learn that
        /// one changed.
        /// </summary>
        bool IsOrthogonalModeEnabled { get; }

        /// <summary>
        /// A distance as a double, with no unit fixed by this interface.
        /// </summary>
        double SelectionMouseMoveThreshold { get; }

        double VisualizationDrawCircleUsingTangentPointsPointSize { get; }

        Color VisualizationDrawingToolNewFigureEdgeColor { get; }

        double VisualizationDrawingToolNewFigureEdgeThickness { get; }

        Color VisualizationDrawingToolNewFigureFillColor { get; }

        Color VisualizationEditedGridLineLocationPointColor { get; }

        double VisualizationEditedGridLineLocationPointSize { get; }

        Color VisualizationHighlightedGridLineColor { get; }

        double VisualizationHighlightedGridLineThickness { get; }

        Color VisualizationNewGridLineColor { get; }

        double VisualizationNewGridLineThickness { get; }

        /// <summary>
        /// Snap markers come in two kinds, default and key points, and each kind has its own colour
        /// and size.
        /// </summary>
        Color SnapPointsMarkerDefaultVertexColor { get; }

        double SnapPointsMarkerDefaultVertexSize { get; }

        Color SnapPointsMarkerKeyPointsVertexColor { get; }

        double SnapPointsMarkerKeyPointsVertexSize { get; }

        Color VisualizationAdditionalFigureEdgeColor { get; }

        double VisualizationAdditionalFigureEdgeThickness { get; }

        Color VisualizationAdditionalFigureFillColor { get; }

        Color VisualizationAdditionalFigureVertexColor { get; }

        double VisualizationAdditionalFigureVertexSize { get; }

        /// <summary>
        /// This is the only int setting, and it is a count of sides, not a size.
        /// </summary>
        int VisualizationCircleByDiameterToolNumberOfSides { get; }

        Color VisualizationDarkerGridLineColor { get; }

        double VisualizationDarkerGridLineThickness { get; }

        /// <summary>
        /// Custom nodes have a default and a selected colour but share one size; a highlighted node
        /// has only a colour.
        /// </summary>
        Color VisualizationDefaultCustomNodeColor { get; }

        double VisualizationDefaultCustomNodeSize { get; }

        Color VisualizationDefaultHighlightedNodeColor { get; }

        Color VisualizationDefaultLinearObjectColor { get; }

        double VisualizationDefaultLinearObjectThickness { get; }

        /// <summary>
        /// Annotation colours come in two sets of background, border and foreground: the plain set
        /// here and a Selected set below.
        /// </summary>
        Color VisualizationGridLineAnnotationBackgroundColor { get; }

        Color VisualizationGridLineAnnotationBorderColor { get; }

        Color VisualizationGridLineAnnotationForegroundColor { get; }

        /// <summary>
        /// Plain grid lines pair a colour with a thickness; the darker, highlighted, selected and
        /// new grid lines each have such a pair as well.
        /// </summary>
        Color VisualizationGridLineColor { get; }

        double VisualizationGridLineThickness { get; }

        Color VisualizationSelectedCustomNodeColor { get; }

        Color VisualizationSelectedGridLineAnnotationBackgroundColor { get; }

        Color VisualizationSelectedGridLineAnnotationBorderColor { get; }

        Color VisualizationSelectedGridLineAnnotationForegroundColor { get; }

        Color VisualizationSelectedGridLineColor { get; }

        double VisualizationSelectedGridLineThickness { get; }

        /// <summary>
        /// Only the shape edge colour has a selected variant; the edge thickness, fill, vertex
        /// colour and vertex size are shared.
        /// </summary>
        Color VisualizationSelectedShapeEdgeColor { get; }

        Color VisualizationShapeEdgeColor { get; }

        double VisualizationShapeEdgeThickness { get; }

        Color VisualizationShapeFillColor { get; }

        Color VisualizationShapeVertexColor { get; }

        double VisualizationShapeVertexSize { get; }
    }
}
