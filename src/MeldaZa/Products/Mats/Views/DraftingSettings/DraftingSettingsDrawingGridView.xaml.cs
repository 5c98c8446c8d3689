/*
 * Code-behind of the drafting settings drawing grid panel: a BaseView whose constructor loads its
 * XAML, so its binding errors raise BindingValidationOccurred.
 */
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Views.DraftingSettings
{
	/// <summary>
	/// Interaction logic for DraftingSettingsDrawingGridView.xaml
	/// </summary>
	public sealed partial class DraftingSettingsDrawingGridView : BaseView, IDraftingSettingsDrawingGridView
	{
		public DraftingSettingsDrawingGridView()
		{
			this.InitializeComponent();
		}
	}
}
