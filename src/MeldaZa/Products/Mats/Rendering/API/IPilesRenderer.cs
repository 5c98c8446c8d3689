/*
 * Draws and clears piles and invalidates their selection state.
 */
namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IPilesRenderer
    {
        void Render();
        void ClearAll();
        void InvalidateSelection();
    }
}
