/*
 * Offers only Invalidate, with no render or clear call.
 */
namespace MeldaZa.Products.Mats.Rendering
{
    interface IDynamicDimensionsRenderer
    {
        void Invalidate();
    }
}
