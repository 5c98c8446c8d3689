using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The concrete definitions panel view.
	/// </summary>
	internal interface IDefineConcretePanelView : IView, IDefinitionPanelView
	{
	}
}
