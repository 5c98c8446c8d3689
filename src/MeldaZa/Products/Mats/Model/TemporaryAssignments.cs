using System.Collections.Generic;
using System.Linq;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Model
{
    /// <summary>
    /// Column and pile sections given to selected nodes while their properties are being edited,
    /// before they are written to the model. Without one, a node shows its model assignment.
    /// </summary>
    public sealed class TemporaryAssignments
    {
        private readonly Dictionary<NodeModel, ColumnDefinitionModel> columns = new Dictionary<NodeModel, ColumnDefinitionModel>();
        private readonly Dictionary<NodeModel, PileDefinitionModel> piles = new Dictionary<NodeModel, PileDefinitionModel>();

        public void AssignColumn(NodeModel node, ColumnDefinitionModel column) => this.columns[node] = column;

        public void AssignPile(NodeModel node, PileDefinitionModel pile) => this.piles[node] = pile;

        public ColumnDefinitionModel GetColumn(NodeModel node) => this.columns.TryGetValue(node, out var column) ? column : node.Assignments.ColumnDefinition;

        public PileDefinitionModel GetPile(NodeModel node) => this.piles.TryGetValue(node, out var pile) ? pile : node.Assignments.PileDefinition;

        public SlabDefinitionModel GetSlab(ShapeModel shape) => shape.Assignments.SlabDefinition;

        /// <summary>
        /// Gives every node with a pending column the edited section; true when any node changed.
        /// </summary>
        public bool UpdateColumn(ColumnDefinitionModel column) => Update(this.columns, column);

        public bool UpdatePile(PileDefinitionModel pile) => Update(this.piles, pile);

        public void Clear()
        {
            this.columns.Clear();
            this.piles.Clear();
        }

        private static bool Update<T>(Dictionary<NodeModel, T> assignments, T definition) where T : class
        {
            var changed = assignments.Where(item => !ReferenceEquals(item.Value, definition)).Select(item => item.Key).ToList();
            changed.ForEach(node => assignments[node] = definition);
            return changed.Count > 0;
        }
    }
}
