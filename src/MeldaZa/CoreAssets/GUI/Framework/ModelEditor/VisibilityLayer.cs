namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor
{
    public enum VisibilityLayer
    {
    }
}
