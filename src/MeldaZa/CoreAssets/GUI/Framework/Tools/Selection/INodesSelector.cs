using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyNode;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.ModifyShape;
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
