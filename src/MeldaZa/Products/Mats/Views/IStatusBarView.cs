using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views
{
	/// <summary>
	/// The main window's status bar.
	/// </summary>
	public interface IStatusBarView : IView
	{
	}
}
