using System.ComponentModel;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Templates;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	/// <summary>
	/// Interface for the view model of the model template selector window.
	/// </summary>
	internal interface ITemplateSelectorViewModel : INotifyPropertyChanged, IViewModel<ITemplateSelectorWindow>
	{
		/// <summary>
		/// Gets the selected template.
		/// </summary>
		/// <value>
		/// The selected template.
		/// </value>
		TemplateViewModel SelectedTemplate { get; set; }

		/// <summary>
		/// Gets the selected code.
		/// </summary>
		/// <value>
		/// The selected code.
		/// </value>
		ComboItem<DesignCodeId> SelectedDesignCode { get; set; }

		/// <summary>
		/// Gets or sets the selected unit system.
		/// </summary>
		/// <value>
		/// The selected unit system.
		/// </value>
		ComboItem<UnitSystem> SelectedUnitSystem { get; set; }

		/// <summary>
		/// Gets the selected group.
		/// </summary>
		/// <value>
		/// The selected group.
		/// </value>
		TemplatePackageGroupViewModel SelectedGroup { get; set; }

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="owner">The owner of this dialog.</param>
		/// <returns>True if a template has been selected; otherwise false.</returns>
		bool ShowDialog(IView owner);
	}
}
