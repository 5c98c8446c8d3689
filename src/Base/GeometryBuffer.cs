namespace Base
{
    /// <summary>
    /// The geometry items of one kind that LayoutGeometry hands to the
    /// extern-format export, in drawing order.
    /// </summary>
    public sealed class GeometryBuffer<T> : System.Collections.Generic.List<T>
    {
    }
}
