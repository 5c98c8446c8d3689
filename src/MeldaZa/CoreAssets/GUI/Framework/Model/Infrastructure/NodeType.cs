namespace MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure
{
    public enum NodeType
    {
    }
}
