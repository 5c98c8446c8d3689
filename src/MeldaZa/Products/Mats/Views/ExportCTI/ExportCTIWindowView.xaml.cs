/*
 * Code-behind of the ExportCTIWindowView window: a BaseWindow that loads its XAML, so closing it
 * hides it for the next open.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.ExportCTI
{
	/// <summary>
	/// Interaction logic for ExportCTIWindowView.xaml
	/// </summary>
	public sealed partial class ExportCTIWindowView : BaseWindow, IExportCTIWindowView
	{
		public ExportCTIWindowView()
		{
			this.InitializeComponent();
		}
	}
}
