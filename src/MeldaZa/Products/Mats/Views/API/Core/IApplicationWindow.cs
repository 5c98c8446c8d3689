using System;
using System.ComponentModel;
using System.Windows;

namespace MeldaZa.Products.Mats.Views.API.Core
{
	/// <summary>
	/// Application window contract.
	/// </summary>
	/// <seealso cref="MeldaZa.Products.Mats.Views.API.Core.IView" />
	public interface IApplicationWindow : IView
	{
		#region Events

		/// <summary>
		/// Occurs before the owner is closed.
		/// </summary>
		event CancelEventHandler Closing;

		/// <summary>
		/// Occurs when the window has been activated.
		/// </summary>
		event EventHandler Activated;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the dialog result.
		/// </summary>
		/// <value>
		/// The dialog result.
		/// </value>
		bool? DialogResult { get; set; }

		/// <summary>
		/// Gets or sets the visibility of the window.
		/// </summary>
		/// <value>
		/// The visibility.
		/// </value>
		Visibility Visibility { get; set; }

		/// <summary>
		/// Gets a value indicating whether window is active.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
		/// </value>
		bool IsActive { get; }

		/// <summary>
		/// Gets a value indicating whether to close window with ESC.
		/// </summary>
		/// <value>
		///   <c>true</c> if [close with escape]; otherwise, <c>false</c>.
		/// </value>
		bool CloseWithEscape { get; set; }

		#endregion

		#region Operations

		/// <summary>
		/// Shows the window.
		/// </summary>
		void Show();

		/// <summary>
		/// Shows the window as dialog.
		/// </summary>
		/// <returns></returns>
		bool? ShowDialog();

		/// <summary>
		/// Closes the window.
		/// </summary>
		void Close();

		/// <summary>
		/// Sets the owner.
		/// </summary>
		/// <param name="owner">The owner.</param>
		void SetOwner(object owner);

		#endregion
	}
}
