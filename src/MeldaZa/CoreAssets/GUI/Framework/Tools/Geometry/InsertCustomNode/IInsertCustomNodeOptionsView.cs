/*
 * Options view of the custom node insertion tool; it adds no members.
 */
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;
namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.InsertCustomNode
{
    public interface IInsertCustomNodeOptionsView : IToolOptionsView
    {
    }
}
