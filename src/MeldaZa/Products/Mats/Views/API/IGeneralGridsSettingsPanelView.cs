using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// A panel of the settings window.
	/// </summary>
	public interface IGeneralGridsSettingsPanelView : IView
	{
	}
}
