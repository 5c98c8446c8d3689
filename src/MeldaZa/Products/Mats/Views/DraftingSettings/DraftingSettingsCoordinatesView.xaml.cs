/*
 * Code-behind of the drafting settings coordinates panel: a BaseView whose constructor loads its
 * XAML, so binding errors inside it raise BindingValidationOccurred.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.DraftingSettings
{
	/// <summary>
	/// Interaction logic for DraftingSettingsCoordinatesView.xaml
	/// </summary>
	public sealed partial class DraftingSettingsCoordinatesView : BaseView, IDraftingSettingsCoordinatesView
	{
		public DraftingSettingsCoordinatesView()
		{
			this.InitializeComponent();
		}
	}
}
