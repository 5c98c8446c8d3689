/*
 * Code-behind of the drafting settings object snap panel: a BaseView whose constructor loads its
 * XAML, so its binding errors raise BindingValidationOccurred.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.DraftingSettings
{
	/// <summary>
	/// Interaction logic for DraftingSettingsObjectSnapView.xaml
	/// </summary>
	public sealed partial class DraftingSettingsObjectSnapView : BaseView, IDraftingSettingsObjectSnapView
	{
		public DraftingSettingsObjectSnapView()
		{
			this.InitializeComponent();
		}
	}
}
