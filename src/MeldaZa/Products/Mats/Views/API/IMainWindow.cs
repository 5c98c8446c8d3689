using System;
using System.Windows;
using System.Windows.Input;
using MeldaZa.Products.Mats.Views.API.Core;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// Interface for the main window view.
	/// <remarks>
	/// This is the main container for the application.
	/// You can think of it as the wrapper around the OpenGL control itself and ribbon for the Mats application.
	/// </remarks>
	/// </summary>
	public interface IMainWindow : IApplicationWindow, IView
	{
		#region Events

		/// <summary>
		/// Occurs when drop occured.
		/// </summary>
		event EventHandler<DragEventArgs> DropOccured;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the docking control object.
		/// </summary>
		/// <value>
		/// The docking.
		/// </value>
		RadDocking Docking { get; }

		#endregion

		#region Operations

		/// <summary>
		/// Activates the main window.
		/// </summary>
		/// <returns></returns>
		bool Activate();

		/// <summary>
		/// Registers the global command.
		/// </summary>
		/// <param name="binding">The binding.</param>
		void RegisterGlobalCommand(CommandBinding binding);

		/// <summary>
		/// Updates the left column.
		/// </summary>
		/// <param name="contentVisible">if set to <c>true</c> [content visible].</param>
		void UpdateLeftColumn(bool contentVisible);

		/// <summary>
		/// Starts the init animation.
		/// </summary>
		void StartInitAnimation();

		/// <summary>
		/// Stops the init animation.
		/// </summary>
		void StopInitAnimation();

		#endregion
	}
}
