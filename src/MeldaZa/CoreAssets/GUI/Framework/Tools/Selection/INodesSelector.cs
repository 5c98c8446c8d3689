/*
 * Node selector that also gives its undo manager, the points of custom nodes and the points of
 * polygons.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Selection
{
    public interface INodesSelector : IEntitiesSelector
    {
        IUndoManager UndoManager { get; }

        IList<Point> GetCustomNodesPoints();

        IList<Point> GetPolygonPoints();
    }
}
