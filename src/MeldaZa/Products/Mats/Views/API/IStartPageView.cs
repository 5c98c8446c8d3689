using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The start page.
	/// </summary>
	public interface IStartPageView : IView
	{
	}
}
