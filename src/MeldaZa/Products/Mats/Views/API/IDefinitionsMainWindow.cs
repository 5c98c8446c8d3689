using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The project data definitions window.
	/// </summary>
	public interface IDefinitionsMainWindow : IApplicationWindow
	{
	}
}
