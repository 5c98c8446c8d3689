/*
 * Describes one slab row: thickness, offset, and references to soil, concrete, reinforcement and
 * design-parameter definition models.
 */
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface ISlabDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        /// <summary>
        /// Declared here rather than inherited, so a slab row is not an IDefinitionWithLabel.
        /// </summary>
        string Label { get; set; }
        double Thickness { get; set; }
        double Offset { get; set; }
        SoilDefinitionModel Soil { get; set; }
        ConcreteDefinitionModel Concrete { get; set; }
        ReinforcementDefinitionModel Reinforcement { get; set; }
        DesignParametersDefinitionModel DesignParameters { get; set; }
    }
}
