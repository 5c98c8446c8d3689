/*
 * Combines a definition with soil data and a label.
 */
using System.Reactive;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface ISoilDefinitionGridRow : IDefinition, ISoilData
    {
        string Label { get; set; }
    }
}
