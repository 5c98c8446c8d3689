using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
	/// <summary>
	/// View model of the main window's ribbon.
	/// </summary>
	internal interface IRibbonViewModel : IViewModel<IRibbonView>
	{
	}
}
