/*
 * Describes a surface load by its Wz value and a reference to a load-case definition model.
 */
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface ISurfaceLoadDefinitionModel : INotifyPropertyChanged, IDefinition
    {
        double Wz { get; set; }
        LoadCaseDefinitionModel LoadCase { get; set; }
    }
}
