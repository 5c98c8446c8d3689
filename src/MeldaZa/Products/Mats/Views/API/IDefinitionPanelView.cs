using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// Interface for a view that implements IDefinitionPanel.
	/// </summary>
	internal interface IDefinitionPanelView : IView
	{
		/// <summary>
		/// Gets the definition grid.
		/// </summary>
		/// <value>
		/// The definition grid.
		/// </value>
		BaseGridControl DefinitionGrid { get; }
	}
}
