namespace MeldaZa.Products.Mats.Editor.API
{
    /// <summary>
    /// The tools of the select scope that can be switched on from outside the scope.
    /// </summary>
    public enum SelectToolType
    {
        Move,
        Copy,
        NodesAlignHorizontal,
        NodesAlignVertical,
        SlabsMerge,
        SlabsSplit,
        SlabsOffset
    }
}
