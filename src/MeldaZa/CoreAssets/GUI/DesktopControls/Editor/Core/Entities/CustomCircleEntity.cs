using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// A circle of the editor (load symbols) drawn in its visual order.
    /// </summary>
    public class CustomCircleEntity : Circle, IVisuallyOrderedEntity
    {
        public CustomCircleEntity(Point3D center, double radius) : base(center, radius)
        {
        }

        protected CustomCircleEntity(CustomCircleEntity another) : base(another)
        {
            VisualOrder = another.VisualOrder;
        }

        public double VisualOrder { get; set; }

        public override object Clone() => new CustomCircleEntity(this);
    }
}
