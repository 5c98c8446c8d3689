namespace MeldaZa.Products.Mats.Core.Application.Misc
{
    using System.Runtime.Serialization;
    using System.Windows.Media;

    /// <summary>
    /// How structural grid lines, their labels and dimensions and the drawing grid are drawn.
    /// Defaults come from Init, which also runs before deserialization.
    /// </summary>
    [DataContract(Name = "MatsGridLineSettings", Namespace = "https://settings.example/schemas/xml/settings/mats/201807")]
    internal sealed class GridLineSettings
    {
        public GridLineSettings()
        {
            Init();
        }

        public static GridLineSettings Default => new GridLineSettings();

        [DataMember(Order = 1)]
        public Color GridLinesColor { get; set; }

        [DataMember(Order = 2)]
        public Color LabelColor { get; set; }

        [DataMember(Order = 3)]
        public Color DimensionsLabelColor { get; set; }

        [DataMember(Order = 4)]
        public Color DrawingGridColor { get; set; }

        [DataMember(Order = 5)]
        public Color MinorDrawingGridColor { get; set; }

        [DataMember(Order = 6)]
        public Color SnapPointsColor { get; set; }

        [DataMember(Order = 7)]
        public GridLineType LineType { get; set; }

        [DataMember(Order = 8)]
        public GridLineThickness LineThickness { get; set; }

        [DataMember(Order = 9)]
        public HorizontalLocation LabelHorizontalLocation { get; set; }

        [DataMember(Order = 10)]
        public VerticalLocation LabelVerticalLocation { get; set; }

        public GridLineSettings Clone() => (GridLineSettings)MemberwiseClone();

        /// <summary>
        /// The line stipple pattern: 0 draws solid lines.
        /// </summary>
        public ushort GetEffectiveLineStipple() => LineType == GridLineType.Dashed ? (ushort)0x0F0F : (ushort)0;

        public float GetGridLineThickness()
        {
            switch (LineThickness)
            {
                case GridLineThickness.Thin:
                    return 1f;
                case GridLineThickness.Thick:
                    return 3f;
                default:
                    return 2f;
            }
        }

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            Init();
        }

        private void Init()
        {
            GridLinesColor = Color.FromArgb(255, 128, 128, 128);
            LabelColor = Colors.Black;
            DimensionsLabelColor = Color.FromArgb(255, 64, 64, 64);
            DrawingGridColor = Color.FromArgb(255, 200, 200, 200);
            MinorDrawingGridColor = Color.FromArgb(255, 230, 230, 230);
            SnapPointsColor = Color.FromArgb(255, 0, 128, 255);
            LineType = GridLineType.Dashed;
            LineThickness = GridLineThickness.Normal;
            LabelHorizontalLocation = HorizontalLocation.Left;
            LabelVerticalLocation = VerticalLocation.Top;
        }
    }

    /// <summary>
    /// The pattern grid lines are drawn with.
    /// </summary>
    internal enum GridLineType
    {
        Dashed,
        Solid
    }

    /// <summary>
    /// The width grid lines are drawn with.
    /// </summary>
    internal enum GridLineThickness
    {
        Thin,
        Normal,
        Thick
    }

    /// <summary>
    /// The side of the model where the labels of vertical grid lines are drawn.
    /// </summary>
    internal enum HorizontalLocation
    {
        Left,
        Right
    }

    /// <summary>
    /// The side of the model where the labels of horizontal grid lines are drawn.
    /// </summary>
    internal enum VerticalLocation
    {
        Top,
        Bottom
    }
}
