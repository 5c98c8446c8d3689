using devDept.Eyeshot.Entities;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities
{
    /// <summary>
    /// A region of the editor (section outlines, backgrounds) drawn in its visual order.
    /// </summary>
    public class CustomRegion : Region, IVisuallyOrderedEntity
    {
        /// <summary>
        /// A copy of the region (e.g. one made by Region.CreatePolygon).
        /// </summary>
        public CustomRegion(Region region) : base(region)
        {
        }

        protected CustomRegion(CustomRegion another) : base(another)
        {
            VisualOrder = another.VisualOrder;
        }

        public double VisualOrder { get; set; }

        public override object Clone() => new CustomRegion(this);
    }
}
