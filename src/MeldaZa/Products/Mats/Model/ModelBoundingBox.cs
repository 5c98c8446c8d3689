/*
 * Keeps a cached bounding box of a MatsModel, built from its nodes, piles, columns and slabs at
 * construction and rebuilt only when UpdateBoundingBox is called, which then raises
 * BoundingBoxChanged.
 */
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.CoreAssets.Geometry.Data;
using System;
using System.Linq;

namespace MeldaZa.Products.Mats.Model
{
    public sealed class ModelBoundingBox
    {
        private BoundingBoxData boundingBox;
        private readonly MatsModel model;

        public ModelBoundingBox(MatsModel model)
        {
            this.model = model ?? throw new ArgumentNullException(nameof(model));

            boundingBox = BuildBoundingBoxFromScratch();
        }

        public event EventHandler BoundingBoxChanged;

        public void UpdateBoundingBox()
        {
            boundingBox = BuildBoundingBoxFromScratch();

            BoundingBoxChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns a new BoundingBoxData built from the cache, not the cached instance.
        /// </summary>
        public BoundingBoxData GetBoundingBox() => new BoundingBoxData(boundingBox);

        private BoundingBoxData BuildBoundingBoxFromScratch()
        {
            var piles = model.Nodes.Where(node => !string.IsNullOrEmpty(node.Assignments.PileLabel));
            var columns = model.Nodes.Where(node => !string.IsNullOrEmpty(node.Assignments.ColumnLabel));
            // Plain nodes are those with neither a pile nor a column label; a node with both
            // labels appears in both piles and columns.
            var nodes = model.Nodes.Except(piles).Except(columns);
            var slabs = model.Shapes;

            return BoundingBoxHelper.CalculateBoundingBoxForObjects(nodes, piles, columns, slabs);
        }
    }
}
