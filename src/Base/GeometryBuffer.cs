namespace Base
{
    /// <summary>
    /// Written for the gap: the geometry items of one kind that LayoutGeometry hands to the
    /// extern-format export, in drawing order.
    /// </summary>
    public sealed class GeometryBuffer<T> : System.Collections.Generic.List<T>
    {
    }
}
