/*
 * Code-behind of the legacy import window: a BaseWindow that loads its XAML, so closing it hides
 * it for the next open.
 */
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.LegacyImport
{
	/// <summary>
	/// Interaction logic for LegacyImportWindowView.xaml
	/// </summary>
	public sealed partial class LegacyImportWindowView : BaseWindow, ILegacyImportWindowView
	{
		public LegacyImportWindowView()
		{
			this.InitializeComponent();
		}
	}
}
