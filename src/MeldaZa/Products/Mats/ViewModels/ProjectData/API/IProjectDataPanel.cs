using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.Products.Mats.Views.API.Core;
using IView = MeldaZa.Products.Mats.Views.API.Core.IView;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
	/// <summary>
	/// Interface for the project data panels
	/// <remarks>
	/// Assumes that concrete implementations are UserControl s so that
	/// ResetToDefaultValues works as expected</remarks>
	/// </summary>
	internal interface IProjectDataPanel
	{
		/// <summary>
		/// Gets the view object.
		/// </summary>
		/// <value>
		/// The view object.
		/// </value>
		IView ViewObject { get; }

		/// <summary>
		/// Checks if panel has one or multiple errors
		/// <remarks>
		/// You must call this method before calling OnPanelDeactivated
		/// </remarks>
		/// </summary>
		bool CheckHasErrors();

		/// <summary>
		/// Commits any changes made.
		/// </summary>
		/// <returns>True if committing the changes succeeded, false otherwise</returns>
		SettingsCommitResult CommitChanges();

		/// <summary>
		/// Called when panel is active.
		/// <remarks>
		/// You must implement any loading logic here.
		/// </remarks>
		/// </summary>
		void OnPanelActivated();

		/// <summary>
		/// Called when panel is deactive.
		/// <remarks>
		/// You must implement any loading logic here.
		/// </remarks>
		/// </summary>
		void OnPanelDeactivated();

		/// <summary>
		/// Called whenever the current panel is being activated on a firt time.
		/// <remarks>
		/// You should put any logic fot loading the data here.
		/// This will be called only on the last panel.
		/// so do not reference any elements of the panel that are not loaded yet
		/// </remarks>
		/// </summary>
		void InitializeData();

		/// <summary>
		/// Resets the view to default values.
		/// </summary>
		void ResetToDefaultValues();
	}
}
