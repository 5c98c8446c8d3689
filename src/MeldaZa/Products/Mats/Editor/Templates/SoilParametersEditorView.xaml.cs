/*
 * Code-behind for the soil editor view; it only loads its XAML and implements
 * ISoilParametersEditorView.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Templates
{
	public sealed partial class SoilParametersEditorView : BaseView, ISoilParametersEditorView
	{
		public SoilParametersEditorView ()
		{
			InitializeComponent();
		}
	}
}
