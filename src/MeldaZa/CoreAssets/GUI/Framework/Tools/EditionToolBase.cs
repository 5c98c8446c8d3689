namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    public class EditionToolBase
    {
    }
}
