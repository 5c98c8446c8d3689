using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// Interface for the define service load combination panel view.
	/// </summary>
	internal interface IDefineServiceLoadCombinationPanelView : IView, IDefinitionPanelView
	{
		/// <summary>
		/// Updates the columns.
		/// </summary>
		/// <param name="loadCaseDefinitions">The load case definitions.</param>
		void UpdateColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions);

		/// <summary>
		/// Checks if should update columns.
		/// </summary>
		/// <param name="loadCaseDefinitions">The load case definitions.</param>
		/// <returns></returns>
		bool CheckIfShouldUpdateColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions);
	}
}
