/*
 * Code-behind of the drafting settings snap panel: a BaseView whose constructor loads its XAML, so
 * binding errors inside it raise BindingValidationOccurred.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.DraftingSettings
{
	/// <summary>
	/// Interaction logic for DraftingSettingsSnapView.xaml
	/// </summary>
	public sealed partial class DraftingSettingsSnapView : BaseView, IDraftingSettingsSnapView
	{
		public DraftingSettingsSnapView()
		{
			this.InitializeComponent();
		}
	}
}
