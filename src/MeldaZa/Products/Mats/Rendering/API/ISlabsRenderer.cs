/*
 * Draws and clears slabs and invalidates the slab material.
 */
namespace MeldaZa.Products.Mats.Rendering.API
{
    interface ISlabsRenderer
    {
        void Render();
        void ClearAll();
        void InvalidateSlabMaterial();
    }
}
