using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    /// <summary>
    /// One row of the pile definitions table.
    /// </summary>
    interface IPileDefinitionGridRow : INotifyPropertyChanged, IDefinition, IPileDefinitionData
    {
    }
}
