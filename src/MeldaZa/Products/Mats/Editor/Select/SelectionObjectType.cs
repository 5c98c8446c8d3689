namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// The kinds of selected objects the selection panel can clear one kind at a time.
    /// </summary>
    public enum SelectionObjectType
    {
        Columns,
        Piles,
        Nodes,
        Slabs
    }
}
