/*
 * A block reference that carries a VisualOrder value. The copy constructor passes VisualOrder
 * along, so Clone keeps it. The two public constructors differ only in rotation, and the shorter
 * one uses zero radians.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// A block reference of the editor (piles, columns, restraints) drawn in its visual order.
    /// </summary>
    public class CustomBlockReference : BlockReference, IVisuallyOrderedEntity
    {
        public CustomBlockReference(Point3D insertionPoint, string blockName) : base(insertionPoint, blockName, 0d)
        {
        }

        public CustomBlockReference(Point3D insertionPoint, string blockName, double rotationAngleInRadians) : base(insertionPoint, blockName, rotationAngleInRadians)
        {
        }

        /// <summary>
        /// Clone relies on this constructor, so any property not copied here takes its default
        /// value in the clone.
        /// </summary>
        protected CustomBlockReference(CustomBlockReference another) : base(another)
        {
            VisualOrder = another.VisualOrder;
        }

        public double VisualOrder { get; set; }

        public override object Clone() => new CustomBlockReference(this);
    }
}
