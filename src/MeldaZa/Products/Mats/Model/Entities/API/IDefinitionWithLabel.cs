/*
 * Adds a settable Label to IDefinition; grid-row interfaces that declare their own Label do not
 * inherit this one.
 */
namespace MeldaZa.Products.Mats.Model.Entities.API
{
    public interface IDefinitionWithLabel : IDefinition
    {
        string Label { get; set; }
    }
}
