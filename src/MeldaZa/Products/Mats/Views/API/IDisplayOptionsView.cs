using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The display options pop-up panel.
	/// </summary>
	public interface IDisplayOptionsView : IView
	{
	}
}
