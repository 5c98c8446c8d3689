using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using InfraPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;
using Point3D = devDept.Geometry.Point3D;

namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    /// Finds the model objects at a point or inside a box, among the kinds that are shown and
    /// included in the selection.
    /// </summary>
    public sealed class ObjectsSelector
    {
        private readonly Func<double> pickDistance;
        private readonly Func<Point3D, Point3D> worldToScreen;

        internal ObjectsSelector(IProjectContext project, MatsRenderOptions renderOptions, Func<double> pickDistance, Func<Point3D, Point3D> worldToScreen)
        {
            this.Project = project;
            this.RenderOptions = renderOptions;
            this.pickDistance = pickDistance;
            this.worldToScreen = worldToScreen;
        }

        internal IProjectContext Project { get; }

        public MatsRenderOptions RenderOptions { get; }

        public bool IncludeColumns { get; set; } = true;

        public bool IncludePiles { get; set; } = true;

        public bool IncludeNodes { get; set; } = true;

        public bool IncludeSlabs { get; set; } = true;

        public ObjectsSelection SelectAll() => this.Collect(n => true, s => true, false);

        /// <summary>
        /// The objects under a point: nodes, columns and piles within the pick distance (the
        /// closest one) and the slabs that contain the point.
        /// </summary>
        public ObjectsSelection GetBy(Point3D point, HashSet<NodeModel> selectedColumnsOrPiles)
        {
            var distance = this.pickDistance?.Invoke() ?? 0;
            var p = new InfraPoint(point.X, point.Y);
            NodeModel closest = this.Project.Model.Nodes
                .Select(n => new { Node = n, Distance = Distance(n.Location, p) })
                .Where(x => x.Distance <= distance)
                .OrderBy(x => selectedColumnsOrPiles != null && selectedColumnsOrPiles.Contains(x.Node) ? 0 : 1)
                .ThenBy(x => x.Distance)
                .Select(x => x.Node)
                .FirstOrDefault();
            return this.Collect(n => n == closest, s => Contains(s, p), true);
        }

        /// <summary>
        /// The objects that lie wholly inside a box given in the editor's screen pixels (Y up, as
        /// the selection box is drawn): each point is taken to the screen first.
        /// </summary>
        public ObjectsSelection GetBy(RectangleF box)
        {
            bool Inside(InfraPoint p)
            {
                var s = this.worldToScreen(new Point3D(p.X, p.Y));
                return s.X >= box.Left && s.X <= box.Right && s.Y >= box.Top && s.Y <= box.Bottom;
            }

            return this.Collect(n => Inside(n.Location), s => s.Polygons.All(poly => poly.Points2D.All(Inside)), false);
        }

        private ObjectsSelection Collect(Func<NodeModel, bool> nodeFilter, Func<ShapeModel, bool> shapeFilter, bool nodesCoverSlabs)
        {
            var selection = new ObjectsSelection();
            var model = this.Project.Model;
            foreach (var node in model.Nodes.Where(nodeFilter))
            {
                if (this.IncludeColumns && this.RenderOptions.ShowColumns && node.Assignments.ColumnDefinition != null)
                {
                    selection.Columns.Add(node);
                }
                else if (this.IncludePiles && this.RenderOptions.ShowPiles && node.Assignments.PileDefinition != null)
                {
                    selection.Piles.Add(node);
                }
                else if (this.IncludeNodes && this.RenderOptions.ShowNodes)
                {
                    selection.Nodes.Add(node);
                }
            }

            // A click picks the nodes on top of a slab, not the slab under them.
            if (this.IncludeSlabs && this.RenderOptions.ShowSlabs && (!nodesCoverSlabs || selection.Nodes.Count + selection.Columns.Count + selection.Piles.Count == 0))
            {
                selection.Slabs.AddRange(model.Shapes.Where(shapeFilter));
            }

            return selection;
        }

        private static bool Contains(ShapeModel shape, InfraPoint p)
        {
            var outer = shape.Outer;
            return outer != null && outer.IsInsideOrOnEdge(p) && !shape.Polygons.Any(poly => poly.IsOpening && poly.IsInsideOrOnEdge(p));
        }

        private static double Distance(InfraPoint a, InfraPoint b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
    }
}
