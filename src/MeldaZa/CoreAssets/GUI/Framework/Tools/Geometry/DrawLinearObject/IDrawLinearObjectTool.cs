/*
 * Interface of the linear object drawing tool; it declares no members.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawLinearObject
{
    public interface IDrawLinearObjectTool
    {
    }
}
