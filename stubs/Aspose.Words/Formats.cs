// Stands in for Aspose.Words' tables and formatting objects (font, paragraph, cell, row, borders,
// shading, page setup): only the members the reports call.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.Words
{
    public sealed class Font
    {
        public double Size { get; set; } = 10;

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public Underline Underline { get; set; }

        public bool Superscript { get; set; }

        public bool Subscript { get; set; }

        public Color Color { get; set; } = Color.Empty;

        public string Name { get; set; } = "Arial";

        public void ClearFormatting() { var d = new Font(); CopyFrom(d); }

        internal void CopyFrom(Font f) { Size = f.Size; Bold = f.Bold; Italic = f.Italic; Underline = f.Underline; Superscript = f.Superscript; Subscript = f.Subscript; Color = f.Color; Name = f.Name; }

        internal Font Clone() { var f = new Font(); f.CopyFrom(this); return f; }
    }

    public sealed class ParagraphFormat
    {
        private StyleIdentifier styleIdentifier = StyleIdentifier.Normal;
        private string styleName;

        public ParagraphAlignment Alignment { get; set; }

        public StyleIdentifier StyleIdentifier { get => styleIdentifier; set { styleIdentifier = value; styleName = null; } }

        /// <summary>
        /// Setting a name marks the style as User whatever the name, and an unnamed style reads
        /// back as its enum name, such as Heading1. In Aspose.Words the name resolves to the
        /// document's style, so "Heading 1" sets Heading1 and reads back with its space.
        /// </summary>
        public string StyleName { get => styleName ?? styleIdentifier.ToString(); set { styleName = value; styleIdentifier = StyleIdentifier.User; } }

        /// <summary>Line spacing in points, or in twelfths of a line when the rule is Multiple.</summary>
        public double LineSpacing { get; set; } = 12;

        public LineSpacingRule LineSpacingRule { get; set; } = LineSpacingRule.Multiple;

        public double SpaceBefore { get; set; }

        public double SpaceAfter { get; set; }

        public double LeftIndent { get; set; }

        public bool KeepWithNext { get; set; }

        public bool KeepTogether { get; set; }

        public bool PageBreakBefore { get; set; }

        public bool IsHeading => styleIdentifier >= StyleIdentifier.Heading1 && styleIdentifier <= StyleIdentifier.Heading9;

        public void ClearFormatting() => CopyFrom(new ParagraphFormat());

        internal void CopyFrom(ParagraphFormat p)
        {
            Alignment = p.Alignment; styleIdentifier = p.styleIdentifier; styleName = p.styleName; LineSpacing = p.LineSpacing; LineSpacingRule = p.LineSpacingRule;
            SpaceBefore = p.SpaceBefore; SpaceAfter = p.SpaceAfter; LeftIndent = p.LeftIndent; KeepWithNext = p.KeepWithNext; KeepTogether = p.KeepTogether; PageBreakBefore = p.PageBreakBefore;
        }

        internal ParagraphFormat Clone() { var p = new ParagraphFormat(); p.CopyFrom(this); return p; }
    }

    public enum BorderType { None, Top, Left, Bottom, Right, Horizontal, Vertical }

    public sealed class Border
    {
        public LineStyle LineStyle { get; set; }

        public double LineWidth { get; set; }

        public Color Color { get; set; } = Color.Empty;

        /// <summary>A border is drawn when it has a line style and a width.</summary>
        public bool IsVisible => LineStyle != LineStyle.None && LineWidth > 0;

        internal void CopyFrom(Border b) { LineStyle = b.LineStyle; LineWidth = b.LineWidth; Color = b.Color; }

        public void ClearFormatting() { LineStyle = LineStyle.None; LineWidth = 0; Color = Color.Empty; }
    }

    public sealed class BorderCollection : IEnumerable<Border>
    {
        public Border Left { get; } = new Border();

        public Border Right { get; } = new Border();

        public Border Top { get; } = new Border();

        public Border Bottom { get; } = new Border();

        /// <summary>
        /// None, Horizontal and Vertical all give the bottom border here, whereas Aspose.Words
        /// keeps separate inner horizontal and vertical borders.
        /// </summary>
        public Border this[BorderType type] => type == BorderType.Left ? Left : type == BorderType.Right ? Right : type == BorderType.Top ? Top : Bottom;

        /// <summary>Sets or reads the colour of all four sides.</summary>
        public Color Color { get => Left.Color; set { foreach (var b in this) b.Color = value; } }

        public LineStyle LineStyle { get => Left.LineStyle; set { foreach (var b in this) b.LineStyle = value; } }

        public double LineWidth { get => Left.LineWidth; set { foreach (var b in this) b.LineWidth = value; } }

        public void ClearFormatting() { foreach (var b in this) b.ClearFormatting(); }

        internal void CopyFrom(BorderCollection c) { Left.CopyFrom(c.Left); Right.CopyFrom(c.Right); Top.CopyFrom(c.Top); Bottom.CopyFrom(c.Bottom); }

        public IEnumerator<Border> GetEnumerator() => new[] { Left, Top, Right, Bottom }.AsEnumerable().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Shading
    {
        public Color BackgroundPatternColor { get; set; } = Color.Empty;

        public Color ForegroundPatternColor { get; set; } = Color.Empty;

        public TextureIndex Texture { get; set; }

        public void ClearFormatting() { BackgroundPatternColor = Color.Empty; ForegroundPatternColor = Color.Empty; Texture = TextureIndex.TextureNone; }

        internal void CopyFrom(Shading s) { BackgroundPatternColor = s.BackgroundPatternColor; ForegroundPatternColor = s.ForegroundPatternColor; Texture = s.Texture; }
    }

    public sealed class PageSetup
    {
        public double PageWidth { get; set; } = 612;

        public double PageHeight { get; set; } = 792;

        public Orientation Orientation
        {
            get => PageWidth > PageHeight ? Orientation.Landscape : Orientation.Portrait;
            set
            {
                if (value != Orientation) { var w = PageWidth; PageWidth = PageHeight; PageHeight = w; }
            }
        }

        public PaperSize PaperSize
        {
            // Any size other than Letter reads back as A4, Legal and A3 included, unlike
            // Aspose.Words, which reports the matching paper size.
            get => PageWidth == 612 && PageHeight == 792 || PageWidth == 792 && PageHeight == 612 ? PaperSize.Letter : PaperSize.A4;
            set
            {
                var land = Orientation == Orientation.Landscape;
                if (value == PaperSize.Letter) { PageWidth = 612; PageHeight = 792; }
                else if (value == PaperSize.Legal) { PageWidth = 612; PageHeight = 1008; }
                else if (value == PaperSize.A3) { PageWidth = 842; PageHeight = 1191; }
                else if (value == PaperSize.A4) { PageWidth = 595.3; PageHeight = 841.9; }
                if (land) Orientation = Orientation.Landscape;
            }
        }

        public double LeftMargin { get; set; } = 72;

        public double RightMargin { get; set; } = 72;

        public double TopMargin { get; set; } = 72;

        public double BottomMargin { get; set; } = 72;

        public double HeaderDistance { get; set; } = 36;

        public double FooterDistance { get; set; } = 36;

        public bool DifferentFirstPageHeaderFooter { get; set; }

        public bool RestartPageNumbering { get; set; }

        public int PageStartingNumber { get; set; } = 1;

        public SectionStart SectionStart { get; set; } = SectionStart.NewPage;

        internal PageSetup Clone() => (PageSetup)MemberwiseClone();
    }
}

namespace Aspose.Words.Tables
{
    public enum CellMerge { None, First, Previous }

    public enum CellVerticalAlignment { Top, Center, Bottom }

    public enum HeightRule { AtLeast, Exactly, Auto }

    public enum TableAlignment { Left, Center, Right }

    public enum AutoFitBehavior { AutoFitToContents, AutoFitToWindow, FixedColumnWidths }

    public enum PreferredWidthType { Auto, Percent, Points }

    public sealed class PreferredWidth
    {
        private PreferredWidth(PreferredWidthType type, double value) { Type = type; Value = value; }

        public static PreferredWidth Auto { get; } = new PreferredWidth(PreferredWidthType.Auto, 0);

        public PreferredWidthType Type { get; }

        public double Value { get; }

        public static PreferredWidth FromPoints(double points) => new PreferredWidth(PreferredWidthType.Points, points);

        public static PreferredWidth FromPercent(double percent) => new PreferredWidth(PreferredWidthType.Percent, percent);

        /// <summary>The width in points inside a space of <paramref name="available"/> points; null when automatic.</summary>
        internal double? Resolve(double available) => Type == PreferredWidthType.Points ? Value : Type == PreferredWidthType.Percent ? available * Value / 100 : null;
    }

    public sealed class CellFormat
    {
        public PreferredWidth PreferredWidth { get; set; } = PreferredWidth.Auto;

        /// <summary>Width in points, the same as a preferred width in points.</summary>
        public double Width { get => PreferredWidth.Type == PreferredWidthType.Points ? PreferredWidth.Value : 0; set => PreferredWidth = PreferredWidth.FromPoints(value); }

        public CellMerge HorizontalMerge { get; set; }

        public CellMerge VerticalMerge { get; set; }

        public CellVerticalAlignment VerticalAlignment { get; set; }

        public bool WrapText { get; set; } = true;

        public bool FitText { get; set; }

        public BorderCollection Borders { get; } = new BorderCollection();

        public Shading Shading { get; } = new Shading();

        public double TopPadding { get; set; }

        public double BottomPadding { get; set; }

        public double LeftPadding { get; set; } = 5.4;

        public double RightPadding { get; set; } = 5.4;

        public void SetPaddings(double left, double top, double right, double bottom) { LeftPadding = left; TopPadding = top; RightPadding = right; BottomPadding = bottom; }

        public void ClearFormatting() => CopyFrom(new CellFormat());

        internal void CopyFrom(CellFormat c)
        {
            PreferredWidth = c.PreferredWidth; HorizontalMerge = c.HorizontalMerge; VerticalMerge = c.VerticalMerge; VerticalAlignment = c.VerticalAlignment; WrapText = c.WrapText; FitText = c.FitText;
            Borders.CopyFrom(c.Borders); Shading.CopyFrom(c.Shading); TopPadding = c.TopPadding; BottomPadding = c.BottomPadding; LeftPadding = c.LeftPadding; RightPadding = c.RightPadding;
        }

        internal CellFormat Clone() { var c = new CellFormat(); c.CopyFrom(this); return c; }
    }

    public sealed class RowFormat
    {
        public double Height { get; set; }

        public HeightRule HeightRule { get; set; } = HeightRule.Auto;

        public bool AllowBreakAcrossPages { get; set; } = true;

        /// <summary>A heading row repeats at the top of each page the table continues on.</summary>
        public bool HeadingFormat { get; set; }

        public BorderCollection Borders { get; } = new BorderCollection();

        public void ClearFormatting() => CopyFrom(new RowFormat());

        internal void CopyFrom(RowFormat r) { Height = r.Height; HeightRule = r.HeightRule; AllowBreakAcrossPages = r.AllowBreakAcrossPages; HeadingFormat = r.HeadingFormat; Borders.CopyFrom(r.Borders); }

        internal RowFormat Clone() { var r = new RowFormat(); r.CopyFrom(this); return r; }
    }

    public sealed class Table : CompositeNode
    {
        public Table(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Table;

        public RowCollection Rows => new RowCollection(this);

        public Row FirstRow => Children.OfType<Row>().FirstOrDefault();

        public Row LastRow => Children.OfType<Row>().LastOrDefault();

        public PreferredWidth PreferredWidth { get; set; } = PreferredWidth.Auto;

        public TableAlignment Alignment { get; set; }

        public bool AllowAutoFit { get; set; } = true;

        public double LeftIndent { get; set; }

        public AutoFitBehavior AutoFitBehavior { get; private set; } = AutoFitBehavior.AutoFitToWindow;

        /// <summary>
        /// Only records the behaviour, and for AutoFitToWindow sets a 100 percent width; unlike
        /// Aspose.Words it leaves AllowAutoFit and the cell widths as they are.
        /// </summary>
        public void AutoFit(AutoFitBehavior behavior)
        {
            AutoFitBehavior = behavior;
            if (behavior == AutoFitBehavior.AutoFitToWindow) PreferredWidth = PreferredWidth.FromPercent(100);
        }

        private IEnumerable<Cell> Cells => Children.OfType<Row>().SelectMany(r => r.Cells);

        public void ClearBorders() { foreach (var c in Cells) c.CellFormat.Borders.ClearFormatting(); }

        public void SetBorders(LineStyle style, double width, Color color)
        {
            foreach (var c in Cells) { c.CellFormat.Borders.LineStyle = style; c.CellFormat.Borders.LineWidth = width; c.CellFormat.Borders.Color = color; }
        }

        /// <summary>
        /// Writes the side to every cell whatever isOverrideCellBorders says, whereas Aspose.Words
        /// sets the table's own border and changes cell borders only when that flag is true.
        /// </summary>
        public void SetBorder(BorderType type, LineStyle style, double width, Color color, bool isOverrideCellBorders)
        {
            foreach (var c in Cells) { var b = c.CellFormat.Borders[type]; b.LineStyle = style; b.LineWidth = width; b.Color = color; }
        }

        public void ClearShading() { foreach (var c in Cells) c.CellFormat.Shading.ClearFormatting(); }

        public void SetShading(TextureIndex texture, Color foregroundColor, Color backgroundColor)
        {
            foreach (var c in Cells) { c.CellFormat.Shading.Texture = texture; c.CellFormat.Shading.ForegroundPatternColor = foregroundColor; c.CellFormat.Shading.BackgroundPatternColor = backgroundColor; }
        }
    }

    public sealed class RowCollection : IEnumerable<Row>
    {
        private readonly Table table;

        internal RowCollection(Table table) { this.table = table; }

        public int Count => table.Children.OfType<Row>().Count();

        /// <summary>
        /// A negative index throws here, while Aspose.Words counts it from the end, so -1 is the
        /// last row.
        /// </summary>
        public Row this[int index] => table.Children.OfType<Row>().ElementAt(index);

        public IEnumerator<Row> GetEnumerator() => table.Children.OfType<Row>().GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Row : CompositeNode
    {
        public Row(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Row;

        public RowFormat RowFormat { get; internal set; } = new RowFormat();

        public IEnumerable<Cell> Cells => Children.OfType<Cell>();

        public Cell FirstCell => Children.OfType<Cell>().FirstOrDefault();

        public Cell LastCell => Children.OfType<Cell>().LastOrDefault();

        public Table ParentTable => ParentNode as Table;

        public bool IsHeader => RowFormat.HeadingFormat;
    }

    public sealed class Cell : CompositeNode
    {
        public Cell(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Cell;

        public CellFormat CellFormat { get; internal set; } = new CellFormat();

        public Row ParentRow => ParentNode as Row;

        public IEnumerable<Paragraph> Paragraphs => Children.OfType<Paragraph>();

        public Paragraph FirstParagraph => Children.OfType<Paragraph>().FirstOrDefault();

        public Paragraph LastParagraph => Children.OfType<Paragraph>().LastOrDefault();

        public void EnsureMinimum() { if (!Children.OfType<Paragraph>().Any()) AppendChild(new Paragraph(Document)); }
    }
}
