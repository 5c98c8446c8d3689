using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataExchange.Entities
{
    /// <summary>
    /// Slab shapes and nodes converted from an extern-format drawing.
    /// </summary>
    public sealed class StructureModel
    {
        public List<Shape> Shapes { get; } = new List<Shape>();

        public List<Node> Nodes { get; } = new List<Node>();
    }
}
