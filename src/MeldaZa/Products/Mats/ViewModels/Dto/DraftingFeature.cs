/*
 * Six drafting features, from Coordinates to Ortho, numbered 0 to 5.
 */
namespace MeldaZa.Products.Mats.ViewModels.Dto
{
    public enum DraftingFeature
    {
        Coordinates,
        DrawingGrid,
        DynamicInput,
        ObjectSnap,
        Snap,
        Ortho
    }
}
