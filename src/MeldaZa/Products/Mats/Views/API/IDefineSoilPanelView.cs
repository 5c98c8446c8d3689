using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The soil definitions panel view.
	/// </summary>
	internal interface IDefineSoilPanelView : IView, IDefinitionPanelView
	{
	}
}
