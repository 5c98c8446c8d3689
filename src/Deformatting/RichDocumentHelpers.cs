using ClosedXML.Excel;
using System.Collections.Generic;

namespace Deformatting
{
    internal sealed class RichTextDeformatter : TextDeformatter
    {
        /// <summary>
        /// Adds the specified segment.
        /// </summary>
        /// <param name="richText">The rich text.</param>
        /// <param name="text">The segment text to add formatted.</param>
        public void WriteRichText(IXLRichText richText, string text)
        {
            // A new writer is made for every call. Segments are appended after whatever the rich
            // text already holds, so calling this twice on one cell concatenates both texts.
            var excelWriter = new RichTextWriter(richText);
            excelWriter.ApplyText(text);
        }
    }

    internal class RichTextWriter : ReportFormatting.SegmentTextBuilder
    {
        /// <summary>
        /// Replacements handed to the base class through GetReplacements. Keys are exact strings,
        /// so only these spellings are replaced; for example "&amp;delta;" becomes "δ" but
        /// "&amp;DELTA;" is left alone.
        /// </summary>
        private static readonly Dictionary<string, string> rc_charMap = new Dictionary<string, string>
        {
            ["&Delta;"] = "Δ",
            ["&delta;"] = "δ",
            ["&beta;"] = "β",
            ["&epsilon;"] = "ε",
            ["&Phi;"] = "Φ",
            ["&Psi;"] = "Ψ",
            ["&sum;"] = "∑",
            ["&#x278;"] = "ɸ",
            ["\u00A0"] = " " // Non-breaking space -> plain space
        };
        private readonly IXLRichText richText;

        /// <summary>
        /// Initializes a new instance of the <see cref="RichTextWriter"/> class.
        /// </summary>
        /// <param name="richText">The rich text.</param>
        public RichTextWriter(IXLRichText richText)
        {
            this.richText = richText;
        }

        /// <summary>
        /// Processes the specified input.
        /// </summary>
        /// <param name="input">The input.</param>
        public void ApplyText(string input)
        {
            this.WalkMessage(input);
        }

        /// <summary>
        /// Process the input string for a given segment.
        /// </summary>
        /// <param name="segmentType">The segment type.</param>
        /// <param name="text">The text remaining.</param>
        protected override void Process(string segmentType, string text)
        {
            // Each segment becomes its own run, added in the order the base class calls Process. A
            // segment type that is neither superscript nor subscript keeps the default baseline
            // alignment.
            var segment = this.richText.AddText(text);
            // Superscript is tested first, so a type that tests as both ends up superscript.
            if (this.IsSuperscript(segmentType))
            {
                segment.SetVerticalAlignment(XLFontVerticalTextAlignmentValues.Superscript);
            }
            else if (this.IsSubscript(segmentType))
            {
                segment.SetVerticalAlignment(XLFontVerticalTextAlignmentValues.Subscript);
            }
        }

        /// <summary>
        /// Return the rich text formatting character map for the given formatter type.
        /// </summary>
        /// <returns>The map for this formatter type.</returns>
        protected override IDictionary<string, string> GetReplacements()
        {
            // The same static dictionary is returned to every writer. Changes made through the
            // returned interface would affect all instances.
            return rc_charMap;
        }

        /// <summary>
        /// Returns the result.
        /// </summary>
        /// <returns>We do not return a result.</returns>
        protected override string RetrieveResult()
        {
            // Excel rich text is composed from the attributed segments given to the object.
            return null;
        }
    }

    /// <summary>
    /// Pairs one text deformatter with one workbook. Everything built from the same context writes
    /// into that single workbook.
    /// </summary>
    internal sealed class WorkbookContext
    {
        #region Properties
        /// <summary>
        /// Gets the or sets the workbook.
        /// </summary>
        /// <value>
        /// The workbook.
        /// </value>
        public XLWorkbook Workbook
        {
            get { return this.workbook; }
            private set { this.workbook = value; }
        }

        /// <summary>
        /// Gets the deformatter.
        /// </summary>
        /// <value>
        /// The deformatter.
        /// </value>
        public TextDeformatter Deformatter
        {
            get { return this.deformatter; }
            private set { this.deformatter = value; }
        }

        #endregion

        #region Fields
        private XLWorkbook workbook;
        private TextDeformatter deformatter;
        #endregion

        #region Constructor
        public WorkbookContext(TextDeformatter deformatter)
        {
            // The deformatter is required; without it construction fails before any workbook is
            // created.
            if (deformatter == null)
            {
                throw new System.ArgumentNullException("deformatter");
            }

            this.Deformatter = deformatter;
            // A fresh, empty workbook per context; sheets are added to it later by whatever uses
            // this context.
            this.Workbook = new XLWorkbook();
        }
        #endregion
    }
}
