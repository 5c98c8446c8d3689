/*
 * Exposes only a read-only HasErrors flag; it shares no base type with IDefinition, so one cannot
 * be used as the other.
 */
namespace MeldaZa.Products.Mats.Model.Entities.API
{
    public interface ICurrentItem
    {
        bool HasErrors { get; }
    }
}
