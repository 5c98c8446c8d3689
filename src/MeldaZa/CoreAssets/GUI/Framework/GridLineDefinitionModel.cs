namespace MeldaZa.CoreAssets.GUI.Framework
{
    public class GridLineDefinitionModel
    {
    }
}
