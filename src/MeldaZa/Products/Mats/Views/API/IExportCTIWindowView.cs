using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The CTI export window.
	/// </summary>
	public interface IExportCTIWindowView : IApplicationWindow
	{
	}
}
