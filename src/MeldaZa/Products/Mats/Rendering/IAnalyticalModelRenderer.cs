/*
 * Public contract with a single Render call for the analytical model.
 */
namespace MeldaZa.Products.Mats.Rendering
{
    public interface IAnalyticalModelRenderer
    {
        void Render();
    }
}
