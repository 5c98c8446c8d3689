using System.ComponentModel;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
	/// <summary>
	/// Interface for the project data view model
	/// </summary>
	internal interface IProjectDataMainViewModel : INotifyPropertyChanged, IViewModel<IProjectDataMainWindow>
	{
		/// <summary>
		/// Gets the dialog result 
		/// <remarks>
		/// Click on 'Finish' will set it to true
		/// Click on 'Cancel' will set it to false
		///</remarks>
		/// </summary>
		/// <value>
		/// The dialog result.
		/// </value>
		bool? DialogResult { get; }

		/// <summary>
		/// Opens the dialog.
		/// </summary>
		void OpenDialog();

		/// <summary>
		/// Opens the dialog.
		/// <remarks>
		/// This supports only Wizard mode.
		/// </remarks>
		/// </summary>
		/// <param name="projectDataType">The current ProjectDataType.</param>
		/// <param name="definition">The current definition that should be displayed.</param>
		void OpenDialog(ProjectDataType projectDataType, object definition);
	}
}
