namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// The node types of the nodes the user places (custom nodes).
    /// </summary>
    public static class CustomNodeType
    {
        public const NodeType Regular = NodeType.Free;
    }
}
