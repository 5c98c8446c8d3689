using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The load case definitions panel view.
	/// </summary>
	internal interface IDefineLoadCasePanelView : IView, IDefinitionPanelView
	{
	}
}
