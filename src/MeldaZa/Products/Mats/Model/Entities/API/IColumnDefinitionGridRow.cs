using System.ComponentModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    /// <summary>
    /// One row of the column definitions table.
    /// </summary>
    interface IColumnDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        ColumnType Type { get; set; }
        double XDimension { get; set; }
        double YDimension { get; set; }
    }
}
