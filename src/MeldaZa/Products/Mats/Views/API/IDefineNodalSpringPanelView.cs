using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The nodal spring definitions panel view.
	/// </summary>
	internal interface IDefineNodalSpringPanelView : IView, IDefinitionPanelView
	{
	}
}
