/*
 * The template editor panel's view, exposing one child view for each template section; the soil
 * view type is used both for the soil section and for the soil-at-pile-base section.
 */
namespace MeldaZa.Products.Mats.Editor.Templates
{
    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    public interface ITemplatesEditorPanelView : MeldaZa.Products.Mats.Views.API.Core.IView
    {
        IDimensionParametersEditorView DimensionParametersEditorView { get; }
        IColumnParametersEditorView ColumnParametersEditorView { get; }
        ISoilParametersEditorView SoilParametersEditorView { get; }
        ISoilParametersEditorView SoilAtBaseOfPilesParametersEditorView { get; }
        IPointLoadParametersEditorView PointLoadParametersEditorView { get; }
        IAreaLoadParametersEditorView AreaLoadParametersEditorView { get; }
        IPileParametersEditorView PileParametersEditorView { get; }
    }
}
