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

        /// <summary>
        /// A dashed line: <paramref name="stipple"/> is the 16-bit dash pattern (0: solid).
        /// </summary>
        public CustomLineEntity(Point3D start, Point3D end, ushort stipple) : base(start, end)
        {
            Stipple = stipple;
        }

        protected CustomLineEntity(CustomLineEntity another) : base(another)
        {
            VisualOrder = another.VisualOrder;
            Stipple = another.Stipple;
        }

        public double VisualOrder { get; set; }

        /// <summary>
        /// The 16-bit dash pattern of the line (0: solid).
        /// </summary>
        public ushort Stipple { get; set; }

        public override object Clone() => new CustomLineEntity(this);
    }
}
