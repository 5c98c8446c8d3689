using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// A line of the editor drawn in its visual order.
    /// </summary>
    public class CustomLineEntity : Line, IVisuallyOrderedEntity
    {
        public CustomLineEntity(Point3D start, Point3D end) : base(start, end)
        {
        }

        protected CustomLineEntity(CustomLineEntity another) : base(another)
        {
            VisualOrder = another.VisualOrder;
        }

        public double VisualOrder { get; set; }

        public override object Clone() => new CustomLineEntity(this);
    }
}
