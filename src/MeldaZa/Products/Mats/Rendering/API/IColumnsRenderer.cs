/*
 * Draws and clears columns and invalidates their selection state.
 */
namespace MeldaZa.Products.Mats.Rendering.API
{
    interface IColumnsRenderer
    {
        void Render();
        void ClearAll();
        void InvalidateSelection();
    }
}
