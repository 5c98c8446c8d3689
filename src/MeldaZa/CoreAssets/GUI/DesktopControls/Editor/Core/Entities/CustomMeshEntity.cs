using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// A mesh of the editor drawn in its visual order.
    /// </summary>
    public class CustomMeshEntity : Mesh, IVisuallyOrderedEntity
    {
        public CustomMeshEntity()
        {
        }

        public CustomMeshEntity(IList<Point3D> vertices, IList<IndexTriangle> triangles) : base(vertices, triangles)
        {
        }

        protected CustomMeshEntity(CustomMeshEntity another) : base(another)
        {
            VisualOrder = another.VisualOrder;
            WireframeColor = another.WireframeColor;
            Blend = another.Blend;
        }

        public double VisualOrder { get; set; }

        /// <summary>
        /// The colour of the triangle edges (null: not drawn).
        /// </summary>
        public System.Drawing.Color? WireframeColor { get; set; }

        /// <summary>
        /// The mesh is drawn blended with what is behind it (for transparent colours).
        /// </summary>
        public bool Blend { get; set; }

        public override object Clone() => new CustomMeshEntity(this);
    }
}
