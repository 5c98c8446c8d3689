/*
 * Gathers selected objects by category in separate lists: nodes split into columns, piles and
 * plain nodes, shapes into slabs and area loads, plus grid lines.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Editor.Select
{
    public sealed class ObjectsSelection
    {
        public List<NodeModel> Columns { get; } = new List<NodeModel>();
        public List<NodeModel> Piles { get; } = new List<NodeModel>();
        public List<NodeModel> Nodes { get; } = new List<NodeModel>();
        public List<ShapeModel> Slabs { get; } = new List<ShapeModel>();
        public List<GridLineModel> Grid { get; } = new List<GridLineModel>();
        public List<ShapeModel> AreaLoads { get; } = new List<ShapeModel>();

        public bool AnySelected()
        {
            // True when at least one category list is non-empty.
            return Columns.Any() || Piles.Any() || Nodes.Any() || Slabs.Any() || Grid.Any() || AreaLoads.Any();
        }
    }
}
