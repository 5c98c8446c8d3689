/*
 * Exposes the geometry rendering context as a read-only property.
 */
namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IModelRenderingContext
    {
        IGeometryRenderingContext Geometry { get; }
    }
}
