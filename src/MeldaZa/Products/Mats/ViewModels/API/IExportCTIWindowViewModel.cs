using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
	/// <summary>
	/// View model of the CTI export window.
	/// </summary>
	internal interface IExportCTIWindowViewModel : IViewModel<IExportCTIWindowView>
	{
		/// <summary>
		/// Fills the bar sets and settings of the solved project and shows the window.
		/// </summary>
		void Show();
	}
}
