/*
 * Code-behind of the drafting settings dynamic input panel: a BaseView whose constructor loads its
 * XAML, so its binding errors raise BindingValidationOccurred.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.DraftingSettings
{
	/// <summary>
	/// Interaction logic for DraftingSettingsDynamicInputView.xaml
	/// </summary>
	public sealed partial class DraftingSettingsDynamicInputView : BaseView, IDraftingSettingsDynamicInputView
	{
		public DraftingSettingsDynamicInputView()
		{
			this.InitializeComponent();
		}
	}
}
