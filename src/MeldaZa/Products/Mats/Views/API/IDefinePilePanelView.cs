using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// Interface for the define pile panel view.
	/// </summary>
	internal interface IDefinePilePanelView : IView, IDefinitionPanelView
	{
		/// <summary>
		/// Gets the form view.
		/// </summary>
		/// <value>
		/// The form view.
		/// </value>
		IView FormView { get; }
	}
}
