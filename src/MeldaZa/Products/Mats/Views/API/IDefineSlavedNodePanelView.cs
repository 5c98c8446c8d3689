using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The slaved node definitions panel view.
	/// </summary>
	internal interface IDefineSlavedNodePanelView : IView, IDefinitionPanelView
	{
	}
}
