/*
 * Describes one editable design-parameters row: a label, a ratio and four values for the top and
 * bottom layers along X and Y.
 */
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface IDesignParametersDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        double Ratio { get; set; }
        double TopLayerX { get; set; }
        double TopLayerY { get; set; }
        double BottomLayerX { get; set; }
        double BottomLayerY { get; set; }
    }
}
