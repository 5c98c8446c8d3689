/*
 * One parameterless method for each drawing result interface, nine in all; callers set the
 * positions, colours and text on the object that is returned.
 */
namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Creates the drawing results of the model editor.
    /// </summary>
    public interface IDrawingResultsFactory
    {
        /// <summary>
        /// Both multiline kinds draw each pair of positions as its own segment, the dashed kind
        /// with dashes.
        /// </summary>
        IMultilineDrawingResult CreateMultilineDrawingResult();

        IDashedMultilineDrawingResult CreateDashedMultilineDrawingResult();

        IPolylineDrawingResult CreatePolylineDrawingResult();

        IPolygonsDrawingResult CreatePolygonsDrawingResult();

        IPointsDrawingResult CreatePointsDrawingResult();

        ICrossIndicatorDrawingResult CreateCrossIndicatorDrawingResult();

        ITextDrawingResult CreateTextDrawingResult();

        IBillboardTextDrawingResult CreateBillboardTextDrawingResult();

        IAnnotationDrawingResult CreateAnnotationDrawingResult();
    }
}
