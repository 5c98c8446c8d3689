namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    public class SelectionToolBase
    {
    }
}
