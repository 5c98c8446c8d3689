using System;
using System.ComponentModel;
using System.Windows;
using MeldaZa.Products.Mats.ViewModels.Core.API;

namespace MeldaZa.Products.Mats.Viewports.API
{
	/// <summary>
	/// Interface for the viewport overlay view model.
	/// </summary>
	internal interface IViewportOverlayViewModel : IViewModel<IViewportOverlayView>, INotifyPropertyChanged
	{
		#region Events

		/// <summary>
		/// Occurs when a command is executed.
		/// </summary>
		event EventHandler CommandExecuted;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the button visibility.
		/// </summary>
		/// <value>The button visibility.</value>
		Visibility ButtonVisibility { get; set; }

		/// <summary>
		/// Gets or sets the visibility.
		/// </summary>
		/// <value>The visibility.</value>
		Visibility Visibility { get; set; }

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		string Message { get; set; }

		/// <summary>
		/// Gets or sets the button text.
		/// </summary>
		/// <value>The button text.</value>
		string ButtonText { get; set; }

		#endregion
	}
}
