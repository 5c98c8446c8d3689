using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.Settings;

namespace MeldaZa.Products.Mats.ViewModels.Settings
{
	/// <summary>
	/// View model of the reports panel of the settings window.
	/// </summary>
	internal interface IReportsSettingsPanelViewModel : IViewModel<IReportsSettingsPanelView>, IProjectDataPanel
	{
	}
}
