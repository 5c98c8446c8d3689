using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
	/// <summary>
	/// View model of a drafting settings pop-up panel of the status bar.
	/// </summary>
	internal interface IDraftingSettingsSnapViewModel : IPopupPanel<IDraftingSettingsSnapView>
	{
	}
}
