namespace MeldaZa.Products.Mats.Editor.Nodes
{
    /// <summary>
    /// How the nodes placed along a line are given: by their number or by their spacing.
    /// </summary>
    public enum MultipleNodesType
    {
        NumberOfNodes,
        NodesSpacing
    }
}
