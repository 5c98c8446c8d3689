/*
 * Exposes a single settable Label and nothing else.
 */
namespace MeldaZa.Products.Mats.Model.Entities.API
{
    public interface ISlabMaterial
    {
        string Label { get; set; }
    }
}
