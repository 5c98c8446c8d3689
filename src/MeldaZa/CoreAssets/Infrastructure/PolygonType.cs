/*
 * Names polygon shapes, with Undefined first as the default zero value.
 */
namespace MeldaZa.CoreAssets.Infrastructure
{
    public enum PolygonType
    {
        Undefined,
        Circle,
        Square,
        Rectangle
    }
}
