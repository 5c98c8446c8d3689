/*
 * Supplies default definition models for nine kinds, from columns and piles to reinforcement. Each
 * method returns a concrete model class rather than an interface, so callers get the full model
 * type. Load cases and load combinations have no default method here.
 */
using MeldaZa.Products.Mats.Model.Entities;

namespace MeldaZa.Products.Mats.Model.Localization
{
    public interface IDefaultDefinitionsProvider
    {
        ColumnDefinitionModel GetDefaultColumnDefinition();
        PileDefinitionModel GetDefaultPileDefinition();
        SlabDefinitionModel GetDefaultSlabDefinition();
        SoilDefinitionModel GetDefaultSoilDefinition();
        NodalSpringDefinitionModel GetDefaultNodalSpringDefinition();
        SlavedNodeDefinitionModel GetDefaultSlavedNodeDefinition();
        ConcreteDefinitionModel GetDefaultConcreteDefinition();
        DesignParametersDefinitionModel GetDefaultDesignParametersDefinition();
        ReinforcementDefinitionModel GetDefaultReinforcementDefinition();
    }
}
