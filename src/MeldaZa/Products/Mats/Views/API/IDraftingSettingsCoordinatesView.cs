using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// A drafting settings pop-up panel of the status bar.
	/// </summary>
	public interface IDraftingSettingsCoordinatesView : IView
	{
	}
}
