using System.Collections.Generic;
using System.Linq;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.Slabs;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    /// <summary>
    /// Tidies the model after nodes were moved in place: a moved node that now lies on another
    /// node is merged into it, as moving nodes with the move tool does.
    /// </summary>
    internal sealed class NodesPositionChangeHelper
    {
        private readonly IProjectContext project;

        public NodesPositionChangeHelper(IProjectContext project)
        {
            this.project = project;
        }

        public void Handle(List<NodeModel> movedNodes)
        {
            var model = this.project.Model;
            foreach (var node in movedNodes)
            {
                var existing = model.Nodes.FirstOrDefault(item => item != node && !movedNodes.Contains(item)
                    && MatsSlabsHelper.Convert(item.Location).DistanceTo(MatsSlabsHelper.Convert(node.Location)) < 1e-6);
                if (existing == null)
                {
                    continue;
                }

                // The node that stays takes the moved node's assignments; one support (pile or
                // spring) is kept, the one that was moved in.
                var movedSpring = !string.IsNullOrEmpty(node.Assignments.NodalSpringLabel);
                var movedPile = !string.IsNullOrEmpty(node.Assignments.PileLabel);
                existing.Assignments.UnionWith(node.Assignments);
                if (movedSpring && !movedPile)
                {
                    existing.Assignments.PileDefinition = null;
                    existing.Assignments.PileId = 0;
                }
                else if (movedPile && !movedSpring)
                {
                    existing.Assignments.NodalSpringLabel = null;
                }

                model.Nodes.Remove(node);
            }
        }
    }
}
