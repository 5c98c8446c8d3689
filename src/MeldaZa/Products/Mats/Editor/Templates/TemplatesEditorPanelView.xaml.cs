/*
 * Code-behind for the templates editor panel. It exposes each child editor named in its XAML
 * through a typed interface property.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Templates
{
	public sealed partial class TemplatesEditorPanelView : BaseView, ITemplatesEditorPanelView
	{
		public TemplatesEditorPanelView ()
		{
			InitializeComponent();
		}

		public IDimensionParametersEditorView DimensionParametersEditorView => MyDimensionParametersEditorView;

		public IColumnParametersEditorView ColumnParametersEditorView => MyColumnParametersEditorView;

		public ISoilParametersEditorView SoilParametersEditorView => MySoilParametersEditorView;

		/// <summary>
		/// The soil and soil-at-pile-base editors share ISoilParametersEditorView, matching the two
		/// SoilDefinitionSource values the soil view model handles.
		/// </summary>
		public ISoilParametersEditorView SoilAtBaseOfPilesParametersEditorView => MySoilAtBaseOfPilesParametersEditorView;

		public IPointLoadParametersEditorView PointLoadParametersEditorView => MyPointLoadParametersEditorView;

		public IAreaLoadParametersEditorView AreaLoadParametersEditorView => MyAreaLoadParametersEditorView;

		public IPileParametersEditorView PileParametersEditorView => MyPileParametersEditorView;
	}
}
