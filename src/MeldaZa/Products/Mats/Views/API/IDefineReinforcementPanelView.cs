using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// The reinforcement definitions panel view.
	/// </summary>
	internal interface IDefineReinforcementPanelView : IView, IDefinitionPanelView
	{
	}
}
