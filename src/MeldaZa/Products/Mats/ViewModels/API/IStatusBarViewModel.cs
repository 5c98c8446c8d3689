using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views;

namespace MeldaZa.Products.Mats.ViewModels.API
{
	/// <summary>
	/// View model of the main window's status bar.
	/// </summary>
	internal interface IStatusBarViewModel : IViewModel<IStatusBarView>
	{
	}
}
