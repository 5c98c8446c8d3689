using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
	/// <summary>
	/// View model of a panel of the settings window.
	/// </summary>
	internal interface IStartupDefaultsSettingsPanelViewModel : IViewModel<IStartupDefaultsSettingsPanelView>, IProjectDataPanel
	{
	}
}
