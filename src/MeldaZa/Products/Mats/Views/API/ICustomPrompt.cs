using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// A message window with custom buttons.
	/// </summary>
	public interface ICustomPrompt : IApplicationWindow
	{
	}
}
