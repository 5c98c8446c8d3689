using System.Drawing;
using Aspose.Words;
using Reports.TableWriting;

namespace Reports.TableWriting
{
    /// <summary>
    /// Writes report content (headings, lines, tables) into one report format; the paged (Word/PDF)
    /// and the text report each have one.
    /// </summary>
    public abstract class ContentRenderer : ITableWriterFactory
    {
        public abstract ITableWriter Create(int headerRowsCount, params double[] columnWidths);

        /// <summary>Writes a heading; a bookmark name makes it a target of the contents and outline.</summary>
        public abstract void WriteHeading(string title, StyleIdentifier style, string displayTitle, string bookmarkName);

        public void DrawHeader(string title, StyleIdentifier style, string displayTitle, string bookmarkName) => WriteHeading(title, style, displayTitle, bookmarkName);

        public abstract void Write(string text, StyleIdentifier style, ParagraphAlignment alignment);

        public abstract void WriteLine(string text, StyleIdentifier style, ParagraphAlignment alignment);

        public void WriteLine(string text, StyleIdentifier style) => WriteLine(text, style, ParagraphAlignment.Left);

        /// <summary>Ends a section's content; the text may be empty.</summary>
        public virtual void WriteSectionTerminator(string text, StyleIdentifier style, ParagraphAlignment? alignment, Color? color, string bookmarkName)
        {
            WriteLine(text, style, alignment ?? ParagraphAlignment.Left);
        }

        public abstract void InsertPageBreak();

        public virtual void NewPage() => InsertPageBreak();

        public abstract void WriteCoverPage();

        public abstract void WriteTableOfContents(bool updateFields);

        /// <summary>Restarts page numbering at <paramref name="pageNumber"/> from the current page on.</summary>
        public virtual void RenumberPage(int pageNumber)
        {
        }

        public virtual void UpdateFields()
        {
        }
    }

    /// <summary>How a table sizes its columns.</summary>
    public enum AutoSizeMode
    {
        None,
        NoAutoSize,
        Fixed,
        Content,
        Window
    }

    public enum TableWidthMode
    {
        Auto,
        Fixed,
        Pct
    }
}
