/*
 * Polyline entity of the editor that adds a visual order to LinearPath. Clone goes through the
 * protected copy constructor, which copies the base geometry and then the order.
 */
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// A polyline of the editor drawn in its visual order.
    /// </summary>
    public class CustomLinearPath : LinearPath, IVisuallyOrderedEntity
    {
        public CustomLinearPath(IList<Point3D> points) : base(points)
        {
        }

        public CustomLinearPath(params Point3D[] points) : base(points)
        {
        }

        protected CustomLinearPath(CustomLinearPath another) : base(another)
        {
            VisualOrder = another.VisualOrder;
        }

        public double VisualOrder { get; set; }

        /// <summary>
        /// Overridden so that a clone is a CustomLinearPath with the same visual order.
        /// </summary>
        public override object Clone() => new CustomLinearPath(this);
    }
}
