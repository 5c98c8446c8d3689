/*
 * Options view of the tool that inserts nodes on edges; no members added.
 */
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.InsertNodeOnEdge
{
    public interface IInsertNodeOnEdgeOptionsView : IToolOptionsView
    {
    }
}
