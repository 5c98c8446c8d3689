/*
 * Describes one editable concrete grid row: a label plus four numeric material values, with
 * validation and change notification from IDefinition.
 */
using System.ComponentModel;
using System.Reactive;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface IConcreteDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        double CompressiveStrength { get; set; }
        double DensityAndUnitWeight { get; set; }
        double YoungModulus { get; set; }
        double PoissonRatio { get; set; }
    }
}
