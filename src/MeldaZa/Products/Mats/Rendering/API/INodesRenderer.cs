/*
 * Draws and clears nodes, with no selection or disposal members.
 */
namespace MeldaZa.Products.Mats.Rendering.API
{
    interface INodesRenderer
    {
        void Render();
        void ClearAll();
    }
}
