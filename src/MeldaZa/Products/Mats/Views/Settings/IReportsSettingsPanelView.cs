using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.Settings
{
	/// <summary>
	/// The reports panel of the settings window.
	/// </summary>
	public interface IReportsSettingsPanelView : IView
	{
	}
}
