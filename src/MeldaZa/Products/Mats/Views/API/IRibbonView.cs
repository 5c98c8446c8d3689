using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The main window's ribbon.
	/// </summary>
	public interface IRibbonView : IView
	{
	}
}
