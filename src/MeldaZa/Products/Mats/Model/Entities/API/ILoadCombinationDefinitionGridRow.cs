/*
 * Describes one load-combination row: a label, a combination level and a list of load-case
 * coefficients.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface ILoadCombinationDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        LoadCombinationLevel LoadCombinationLevel { get; set; }
        /// <summary>
        /// No setter is offered, so any change has to go through the list's own members rather than
        /// by assigning a new list.
        /// </summary>
        IList<LoadCaseCoefficientModel> LoadCaseCoefficients { get; }
    }
}
