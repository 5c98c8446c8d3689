using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// A snapping point at a node, carrying the node and the outlines of the column or pile on it
    /// as the 3D renderer placed them.
    /// </summary>
    public sealed class NodePoint : devDept.Geometry.Point3D
    {
        public NodePoint(NodeModel node) : base(node.Point.X, node.Point.Y, node.Point.Z)
        {
            this.Node = node;
        }

        public NodeModel Node { get; }

        public EyeshotPolygon ColumnGeometry { get; set; }

        public EyeshotPolygon PileGeometry { get; set; }
    }
}
