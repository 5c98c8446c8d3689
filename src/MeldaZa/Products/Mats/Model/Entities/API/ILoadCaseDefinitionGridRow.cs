/*
 * Describes one load-case row: its label, case text and a flag for whether self-weight is
 * included.
 */
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    interface ILoadCaseDefinitionGridRow : INotifyPropertyChanged, IDefinition
    {
        string Label { get; set; }
        string Case { get; set; }
        bool IsSelfWeightIncluded { get; set; }
    }
}
