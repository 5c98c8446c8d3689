using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The about window.
	/// </summary>
	public interface IAboutWindow : IApplicationWindow
	{
	}
}
