using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core
{
    /// <summary>
    /// A dimension of the grid: its text may be given as a ready text entity, and its extension
    /// lines are offset from the measured points by the horizontal or vertical offset.
    /// </summary>
    public class CustomLinearDim : LinearDim
    {
        public CustomLinearDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePos, double textHeight)
            : base(plane, extLine1, extLine2, dimLinePos, textHeight)
        {
        }

        protected CustomLinearDim(CustomLinearDim another) : base(another)
        {
            CustomText = another.CustomText;
            OffsetHorizontal = another.OffsetHorizontal;
            OffsetVertical = another.OffsetVertical;
        }

        /// <summary>
        /// The text drawn instead of the measured value, when set.
        /// </summary>
        public Text CustomText { get; set; }

        public double OffsetHorizontal { get; set; }

        public double OffsetVertical { get; set; }

        /// <summary>
        /// The text height of the dimension.
        /// </summary>
        public double Height
        {
            get => TextHeight;
            set => TextHeight = value;
        }

        /// <summary>
        /// Makes the dimension rebuild its geometry at the next redraw.
        /// </summary>
        public void MarkForRegen() => RegenMode = regenType.RegenAndCompile;

        public override object Clone() => new CustomLinearDim(this);
    }
}
