namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection
{
    public class EntitiesSelectorBase
    {
    }
}
