/*
 * Describes one slaved-node row: a label and the DegreeOfFreedom value held in Slave.
 */
using System.ComponentModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface ISlavedNodeDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        DegreeOfFreedom Slave { get; set; }
    }
}
