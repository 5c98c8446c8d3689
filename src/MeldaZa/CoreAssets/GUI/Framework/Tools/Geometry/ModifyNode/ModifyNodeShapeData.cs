namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode
{
    public class ModifyNodeShapeData
    {
    }
}
