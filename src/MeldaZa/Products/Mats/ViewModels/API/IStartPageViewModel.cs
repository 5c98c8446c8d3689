using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
	/// <summary>
	/// View model of the start page.
	/// </summary>
	internal interface IStartPageViewModel : IViewModel<IStartPageView>
	{
	}
}
