namespace ReporterState
{
    /// <summary>
    ///     Svg image data.
    /// </summary>
    internal sealed class SvgLabelItem
    {
        /// <summary>
        ///     Svg document.
        /// </summary>
        private Svg.SvgDocument svgContent;
        /// <summary>
        ///     The label.
        /// </summary>
        private string label;

        /// <summary>
        ///     Gets or sets the svg content.
        /// </summary>
        /// <value>
        ///     The svg content.
        /// </value>
        public Svg.SvgDocument SvgContent
        {
            get { return svgContent; }

            // Keeps the caller's document instance; null is accepted.
            set { svgContent = value; }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label
        {
            get { return label; }

            // No check is made; null or empty labels are stored as given.
            set { label = value; }
        }
    }
}
