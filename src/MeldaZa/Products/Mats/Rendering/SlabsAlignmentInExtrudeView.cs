/*
 * Explicit values fix Bottom, Middle and Top at 0, 1 and 2, whatever order the members are
 * declared in.
 */
namespace MeldaZa.Products.Mats.Rendering
{
    public enum SlabsAlignmentInExtrudeView
    {
        Bottom = 0,
        Middle = 1,
        Top = 2,
    }
}
