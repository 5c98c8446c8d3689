// Stands in for Aspose.Words' node tree (document, sections, paragraphs, runs, tables, shapes,
// bookmarks, fields): only the members the reports call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Properties;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    public enum NodeType { Any, Document, Section, Body, HeaderFooter, Paragraph, Run, Table, Row, Cell, Shape, BookmarkStart, BookmarkEnd, FieldStart }

    public abstract class Node
    {
        protected Node(Document doc) { Document = doc; }

        public abstract NodeType NodeType { get; }

        public CompositeNode ParentNode { get; internal set; }

        public Document Document { get; internal set; }

        public virtual string GetText() => string.Empty;

        public Node PreviousSibling => ParentNode == null ? null : ParentNode.Before(this);

        public Node NextSibling => ParentNode == null ? null : ParentNode.After(this);

        /// <summary>The node before this one in a depth-first walk of <paramref name="rootNode"/>.</summary>
        public Node PreviousPreOrder(Node rootNode)
        {
            if (this == rootNode) return null;
            var prev = PreviousSibling;
            if (prev == null) return ParentNode;
            while (prev is CompositeNode c && c.LastChild != null) prev = c.LastChild;
            return prev;
        }

        public Node NextPreOrder(Node rootNode)
        {
            if (this is CompositeNode c && c.FirstChild != null) return c.FirstChild;
            for (Node n = this; n != null && n != rootNode; n = n.ParentNode)
            {
                var next = n.NextSibling;
                if (next != null) return next;
            }
            return null;
        }

        public T GetAncestor<T>() where T : Node
        {
            for (var p = ParentNode; p != null; p = p.ParentNode)
                if (p is T t) return t;
            return null;
        }

        public void Remove() => ParentNode?.RemoveChild(this);
    }

    public class NodeCollection : IEnumerable<Node>
    {
        private readonly IList<Node> items;

        internal NodeCollection(IList<Node> items) { this.items = items; }

        public int Count => items.Count;

        public Node this[int index] => items[index < 0 ? items.Count + index : index];

        public IEnumerator<Node> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class CompositeNode : Node
    {
        internal readonly List<Node> Children = new List<Node>();

        protected CompositeNode(Document doc) : base(doc) { }

        public NodeCollection ChildNodes => new NodeCollection(Children);

        public Node FirstChild => Children.FirstOrDefault();

        public Node LastChild => Children.LastOrDefault();

        public bool HasChildNodes => Children.Count > 0;

        public Node AppendChild(Node node)
        {
            node.ParentNode?.RemoveChild(node);
            node.ParentNode = this;
            // Accepts a node made by any document and reassigns it to this one, whereas
            // Aspose.Words throws for a node from a different document that was not imported
            // first.
            node.Document = Document ?? node.Document;
            Children.Add(node);
            return node;
        }

        public Node InsertAfter(Node node, Node refNode)
        {
            node.ParentNode?.RemoveChild(node);
            node.ParentNode = this;
            // A refNode that is not a child gives an index of -1, so the node goes first;
            // Aspose.Words throws instead.
            Children.Insert(refNode == null ? 0 : Children.IndexOf(refNode) + 1, node);
            return node;
        }

        public Node RemoveChild(Node node)
        {
            // A node that is not a child comes back unchanged, where Aspose.Words throws.
            if (Children.Remove(node)) node.ParentNode = null;
            return node;
        }

        public void RemoveAllChildren() { foreach (var c in Children) c.ParentNode = null; Children.Clear(); }

        internal Node Before(Node n) { var i = Children.IndexOf(n); return i > 0 ? Children[i - 1] : null; }

        internal Node After(Node n) { var i = Children.IndexOf(n); return i >= 0 && i < Children.Count - 1 ? Children[i + 1] : null; }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            var list = new List<Node>();
            Collect(this, nodeType, isDeep, list);
            // The list is filled once, so nodes added or removed later are not reflected;
            // Aspose.Words returns a live collection.
            return new NodeCollection(list);
        }

        private static void Collect(CompositeNode parent, NodeType type, bool deep, List<Node> list)
        {
            foreach (var c in parent.Children)
            {
                if (type == NodeType.Any || c.NodeType == type) list.Add(c);
                if (deep && c is CompositeNode cc) Collect(cc, type, true, list);
            }
        }

        public override string GetText() => string.Concat(Children.Select(c => c.GetText()));
    }

    public sealed class Document : CompositeNode
    {
        public Document() : base(null)
        {
            Document = this;
            Sections = new SectionCollection(this);
            // The first section holds an empty body with no paragraph, whereas a blank
            // Aspose.Words document also has one empty paragraph.
            Sections.Add(new Section(this));
        }

        public override NodeType NodeType => NodeType.Document;

        public SectionCollection Sections { get; }

        public Section FirstSection => Sections.Count > 0 ? Sections[0] : null;

        public Section LastSection => Sections.Count > 0 ? Sections[Sections.Count - 1] : null;

        public BuiltInDocumentProperties BuiltInDocumentProperties { get; } = new BuiltInDocumentProperties();

        /// <summary>Number of pages the PDF layout gives.</summary>
        public int PageCount => Layout.DocumentLayout.Build(this).Pages.Count;

        /// <summary>Fields are evaluated when the document is saved; SEQ numbering is set here.</summary>
        public void UpdateFields()
        {
            // Only SEQ and TOC results are set here; Aspose.Words updates most other field types
            // too.
            var counters = new Dictionary<string, int>();
            var fields = GetChildNodes(NodeType.FieldStart, true).OfType<FieldStart>().Select(s => s.Field).ToList();
            foreach (var f in fields)
            {
                if (f.Type != FieldType.FieldSequence) continue;
                var id = f.Code.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(1) ?? string.Empty;
                counters[id] = counters.TryGetValue(id, out var n) ? n + 1 : 1;
                f.Result = counters[id].ToString();
            }

            // A TOC field lists the headings of levels 1 to 3 with their pages; the pages are
            // taken from a layout with the list already in place, so they account for its length.
            var tocs = fields.Where(f => f.Type == FieldType.FieldToc).ToList();
            if (tocs.Count == 0) return;
            var headings = GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>()
                .Where(p => p.ParagraphFormat.StyleIdentifier >= StyleIdentifier.Heading1 && p.ParagraphFormat.StyleIdentifier <= StyleIdentifier.Heading3 && p.GetText().Trim().Length > 0 && p.GetAncestor<HeaderFooter>() == null)
                .ToList();
            for (int pass = 0; pass < 2; pass++)
            {
                var layout = pass == 0 ? null : Layout.DocumentLayout.Build(this);
                var lines = headings.Where(h => !tocs.Any(t => t.Start.ParentNode == h)).Select(h =>
                {
                    int page = layout != null && layout.NodePositions.TryGetValue(h.FirstChild ?? h, out var pos) ? layout.Pages[pos.Key - 1].Number : 0;
                    return new string(' ', 4 * (h.ParagraphFormat.StyleIdentifier - StyleIdentifier.Heading1)) + h.GetText().Trim() + " .... " + page;
                });
                // Entries become one result string joined by vertical tabs, with dotted page
                // numbers, whereas Aspose.Words builds one paragraph per entry in TOC styles.
                var text = string.Join("\v", lines);
                foreach (var t in tocs) t.Result = text;
            }
        }

        /// <summary>
        /// Does nothing here; Aspose.Words builds and caches the page layout.
        /// </summary>
        public void UpdatePageLayout() { }

        public void Save(string fileName)
        {
            // Only a .pdf extension gives PDF and every other extension gives DOCX, whereas
            // Aspose.Words picks the format from the extension, such as DOC or PNG.
            using (var fs = File.Create(fileName))
                Save(fs, Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase) ? SaveFormat.Pdf : SaveFormat.Docx);
        }

        public void Save(Stream stream, SaveFormat format)
        {
            switch (format)
            {
                case SaveFormat.Pdf: Save(stream, new PdfSaveOptions()); break;
                case SaveFormat.Docx:
                // Doc is written as DOCX here, not in the binary Word format Aspose.Words
                // produces.
                case SaveFormat.Doc: Save(stream, new OoxmlSaveOptions()); break;
                default: Save(stream, new ImageSaveOptions(format)); break;
            }
        }

        public void Save(Stream stream, SaveOptions options)
        {
            UpdateFields();
            switch (options)
            {
                case PdfSaveOptions pdf: Rendering.PdfWriter.Write(this, stream, pdf); break;
                case ImageSaveOptions img: Rendering.PdfWriter.WriteImage(this, stream, img); break;
                default: Rendering.DocxWriter.Write(this, stream); break;
            }
        }
    }

    public sealed class SectionCollection : IEnumerable<Section>
    {
        private readonly Document doc;

        internal SectionCollection(Document doc) { this.doc = doc; }

        public int Count => doc.Children.Count;

        public Section this[int index] => (Section)doc.Children[index];

        public void Add(Section section) => doc.AppendChild(section);

        public void Clear() => doc.RemoveAllChildren();

        public IEnumerator<Section> GetEnumerator() => doc.Children.Cast<Section>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Section : CompositeNode
    {
        /// <summary>
        /// The constructor adds a body and copies the last section's page setup, or takes defaults,
        /// whereas a new Aspose.Words section starts with no children.
        /// </summary>
        public Section(Document doc) : base(doc)
        {
            AppendChild(new Body(doc));
            var last = doc.LastChild as Section;
            PageSetup = last != null ? last.PageSetup.Clone() : new PageSetup();
        }

        public override NodeType NodeType => NodeType.Section;

        public Body Body => Children.OfType<Body>().First();

        public PageSetup PageSetup { get; }

        public HeaderFooterCollection HeadersFooters => new HeaderFooterCollection(this);
    }

    /// <summary>A story: the body of a section or one of its headers or footers.</summary>
    public abstract class Story : CompositeNode
    {
        protected Story(Document doc) : base(doc) { }

        public IEnumerable<Paragraph> Paragraphs => Children.OfType<Paragraph>();

        public Paragraph FirstParagraph => Children.OfType<Paragraph>().FirstOrDefault();

        public Paragraph LastParagraph => Children.OfType<Paragraph>().LastOrDefault();

        public IEnumerable<Table> Tables => Children.OfType<Table>();
    }

    public sealed class Body : Story
    {
        public Body(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Body;
    }

    public sealed class HeaderFooter : Story
    {
        public HeaderFooter(Document doc, HeaderFooterType type) : base(doc) { HeaderFooterType = type; }

        public override NodeType NodeType => NodeType.HeaderFooter;

        public HeaderFooterType HeaderFooterType { get; }

        public bool IsHeader => HeaderFooterType == HeaderFooterType.HeaderPrimary || HeaderFooterType == HeaderFooterType.HeaderFirst || HeaderFooterType == HeaderFooterType.HeaderEven;
    }

    public sealed class HeaderFooterCollection : IEnumerable<HeaderFooter>
    {
        private readonly Section section;

        internal HeaderFooterCollection(Section section) { this.section = section; }

        public HeaderFooter this[HeaderFooterType type] => section.Children.OfType<HeaderFooter>().FirstOrDefault(h => h.HeaderFooterType == type);

        public void Add(HeaderFooter hf) => section.AppendChild(hf);

        public int Count => section.Children.OfType<HeaderFooter>().Count();

        public IEnumerator<HeaderFooter> GetEnumerator() => section.Children.OfType<HeaderFooter>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Paragraph : CompositeNode
    {
        public Paragraph(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Paragraph;

        public ParagraphFormat ParagraphFormat { get; internal set; } = new ParagraphFormat();

        /// <summary>Font of the paragraph mark, used for an empty paragraph's height.</summary>
        public Font ParagraphBreakFont { get; internal set; } = new Font();

        /// <summary>Set when a page break follows this paragraph.</summary>
        internal bool PageBreakAfter;

        public IEnumerable<Run> Runs => Children.OfType<Run>();

        public override string GetText() => base.GetText() + "\r";
    }

    public class Run : Node
    {
        public Run(Document doc, string text = "") : base(doc) { Text = text; }

        public override NodeType NodeType => NodeType.Run;

        public string Text { get; set; }

        public Font Font { get; internal set; } = new Font();

        public override string GetText() => Text;
    }

    public sealed class BookmarkStart : Node
    {
        public BookmarkStart(Document doc, string name) : base(doc) { Name = name; }

        public override NodeType NodeType => NodeType.BookmarkStart;

        public string Name { get; set; }
    }

    public sealed class BookmarkEnd : Node
    {
        public BookmarkEnd(Document doc, string name) : base(doc) { Name = name; }

        public override NodeType NodeType => NodeType.BookmarkEnd;

        public string Name { get; set; }
    }

    /// <summary>A field in a paragraph, shown by its result; PAGE, NUMPAGES and SEQ are evaluated.</summary>
    public sealed class FieldStart : Run
    {
        public FieldStart(Document doc, Field field) : base(doc) { Field = field; }

        public override NodeType NodeType => NodeType.FieldStart;

        public Field Field { get; }

        /// <summary>
        /// FieldStart derives from Run here and its text is the field's result; in Aspose.Words it
        /// is a special character, and paragraph text holds the code and result between field
        /// characters.
        /// </summary>
        public override string GetText() => Field.Result ?? string.Empty;
    }

    public enum StyleIdentifier { Normal, Heading1, Heading2, Heading3, Heading4, Heading5, Heading6, Heading7, Heading8, Heading9, Title, Subtitle, BodyText, NoSpacing, Toc1, Toc2, Toc3, Toc4, Caption, Hyperlink, TableGrid, User }

    public enum HeaderFooterType { HeaderEven, HeaderPrimary, FooterEven, FooterPrimary, HeaderFirst, FooterFirst }

    public enum BreakType { ParagraphBreak, PageBreak, ColumnBreak, SectionBreakContinuous, SectionBreakNewPage, LineBreak }

    public enum SaveFormat { Unknown, Doc, Docx, Pdf, Png, Bmp, Emf, Jpeg, Tiff }

    public enum ParagraphAlignment { Left, Center, Right, Justify, Distributed }

    public enum LineStyle { None, Single, Thick, Double, Hairline, Dot, DashLargeGap }

    public enum LineSpacingRule { AtLeast, Exactly, Multiple }

    public enum TextureIndex { TextureNone, TextureSolid }

    public enum Orientation { Portrait, Landscape }

    public enum PaperSize { A4, Letter, Legal, A3, Custom }

    public enum SectionStart { Continuous, NewColumn, NewPage, EvenPage, OddPage }

    public enum Underline { None, Single, Double }

    public static class ConvertUtil
    {
        public static double InchToPoint(double inches) => inches * 72;

        public static double PointToInch(double points) => points / 72;

        public static double MillimeterToPoint(double mm) => mm * 72 / 25.4;

        public static double PointToPixel(double points) => points * 96 / 72;

        public static double PixelToPoint(double pixels) => pixels * 72 / 96;
    }
}

namespace Aspose.Words.Properties
{
    public sealed class BuiltInDocumentProperties
    {
        public string Author { get; set; }

        public string NameOfApplication { get; set; }

        public string Title { get; set; }
    }
}

namespace Aspose.Words.Fields
{
    public enum FieldType { FieldNone, FieldPage, FieldNumPages, FieldSequence, FieldToc, FieldRef, FieldPageRef, FieldOther }

    public sealed class Field
    {
        internal Field(string code, string result)
        {
            Code = code.Trim();
            Result = result;
            var name = Code.Split(' ')[0].ToUpperInvariant();
            // REF codes fall into FieldOther here, where Aspose.Words gives FieldRef.
            Type = name == "PAGE" ? FieldType.FieldPage : name == "NUMPAGES" ? FieldType.FieldNumPages : name == "SEQ" ? FieldType.FieldSequence
                 : name == "TOC" ? FieldType.FieldToc : name == "PAGEREF" ? FieldType.FieldPageRef : FieldType.FieldOther;
        }

        public string Code { get; }

        public FieldType Type { get; }

        public string Result { get; set; }

        public FieldStart Start { get; internal set; }

        public string GetFieldCode() => Code;

        /// <summary>
        /// Recomputes every SEQ and TOC field in the document rather than only this one as
        /// Aspose.Words does; a field with no start does nothing.
        /// </summary>
        public void Update() => Start?.Document?.UpdateFields();
    }
}

namespace Aspose.Words.Drawing
{
    public enum WrapType { None, Inline, TopBottom, Square, Tight, Through }

    public enum HorizontalAlignment { None, Default, Left, Center, Right, Inside, Outside }

    public enum VerticalAlignment { None, Default, Top, Center, Bottom, Inline }

    public enum RelativeHorizontalPosition { Margin, Page, Column, Character }

    public enum RelativeVerticalPosition { Margin, Page, Paragraph, Line }

    public enum ShapeType { Image, Rectangle }

    /// <summary>An inline picture: raster bytes (PNG, JPEG, BMP) or SVG markup, with its size in points.</summary>
    public sealed class Shape : Node
    {
        public Shape(Document doc, ShapeType type) : base(doc) { ShapeType = type; }

        public override NodeType NodeType => NodeType.Shape;

        public ShapeType ShapeType { get; }

        public double Width { get; set; }

        public double Height { get; set; }

        public WrapType WrapType { get; set; } = WrapType.Inline;

        public bool AspectRatioLocked { get; set; }

        public bool AllowOverlap { get; set; } = true;

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public RelativeHorizontalPosition RelativeHorizontalPosition { get; set; }

        public RelativeVerticalPosition RelativeVerticalPosition { get; set; }

        public ImageData ImageData { get; } = new ImageData();
    }

    public sealed class ImageData
    {
        /// <summary>Raster bytes as PNG; an SVG drawing is kept as markup in <see cref="SvgText"/>.</summary>
        public byte[] ImageBytes { get; set; }

        public string SvgText { get; set; }

        public bool HasImage => ImageBytes != null;

        public void SetImage(Stream stream) { var ms = new MemoryStream(); stream.CopyTo(ms); ImageBytes = ms.ToArray(); }
    }
}
