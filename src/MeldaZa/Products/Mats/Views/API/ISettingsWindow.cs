using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The settings window.
	/// </summary>
	public interface ISettingsWindow : IApplicationWindow
	{
	}
}
