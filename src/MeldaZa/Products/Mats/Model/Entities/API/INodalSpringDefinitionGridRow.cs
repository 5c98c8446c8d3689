/*
 * Describes one nodal-spring row as a label plus a single spring constant.
 */
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface INodalSpringDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        double SpringConstant { get; set; }
    }
}
