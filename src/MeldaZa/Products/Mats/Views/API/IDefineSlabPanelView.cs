using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The slab definitions panel view.
	/// </summary>
	internal interface IDefineSlabPanelView : IView, IDefinitionPanelView
	{
	}
}
