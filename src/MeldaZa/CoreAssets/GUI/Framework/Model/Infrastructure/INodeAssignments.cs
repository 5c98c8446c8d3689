namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    /// <summary>
    /// What the product assigns to a node.
    /// </summary>
    public interface INodeAssignments
    {
        INodeAssignments Clone();
    }
}
