/*
 * Options view of the node modification tool; it adds no members.
 */
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode
{
    public interface IModifyNodeOptionsView : IToolOptionsView
    {
    }
}
