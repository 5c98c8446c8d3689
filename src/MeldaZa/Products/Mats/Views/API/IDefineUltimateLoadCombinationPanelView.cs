using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Views.API.Core;

namespace MeldaZa.Products.Mats.Views.API
{
	/// <summary>
	/// Interface for the define ultimate load combinations panel view.
	/// </summary>
	internal interface IDefineUltimateLoadCombinationPanelView : IView, IDefinitionPanelView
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
