using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.Templates
{
	/// <summary>
	/// The templates selector window.
	/// </summary>
	public interface ITemplateSelectorWindow : IApplicationWindow
	{
	}
}
