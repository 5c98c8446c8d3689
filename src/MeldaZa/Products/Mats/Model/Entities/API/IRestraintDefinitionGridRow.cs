/*
 * Describes one restraint row that holds only its restraint type and has no label.
 */
using System.ComponentModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface IRestraintDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        RestraintType RestraintType { get; set; }
    }
}
