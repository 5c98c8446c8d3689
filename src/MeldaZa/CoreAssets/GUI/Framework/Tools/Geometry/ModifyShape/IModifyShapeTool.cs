/*
 * Interface of the shape modification tool; it declares no members.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyShape
{
    public interface IModifyShapeTool
    {
    }
}
