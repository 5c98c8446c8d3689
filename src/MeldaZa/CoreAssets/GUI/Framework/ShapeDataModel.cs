namespace MeldaZa.CoreAssets.GUI.Framework
{
    public class ShapeDataModel
    {
    }
}
