using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The project data main window.
	/// </summary>
	public interface IProjectDataMainWindow : IApplicationWindow
	{
	}
}
