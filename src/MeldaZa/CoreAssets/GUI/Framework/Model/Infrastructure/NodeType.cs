namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// A node placed by the user, or a vertex of a shape.
    /// </summary>
    public enum NodeType
    {
        Free,
        Shape
    }
}
