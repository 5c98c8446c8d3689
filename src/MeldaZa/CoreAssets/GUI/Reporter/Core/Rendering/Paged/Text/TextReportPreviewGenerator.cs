/*
 * Builds a PDF preview of a text report in a monospaced layout, one text page per PDF page. The
 * page setup comes from the current print options, and lines use 7-point Courier New at an exact
 * spacing of 8.5 points. Each line that equals a heading in the bookmark map gets that heading's
 * style and a bookmark, so the PDF outline lists the headings. The output stream is emptied,
 * filled and rewound.
 */
using System.IO;
using Aspose.Words;
using Aspose.Words.Saving;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using ReporterState;
using TextUtilities;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text
{
    /// <summary>Draws the pages of a text report into a PDF for the reporter's preview, one text page per PDF page.</summary>
    public sealed class TextReportPreviewGenerator
    {
        /// <summary>
        /// A null value passed to ApplyPrintOptions falls back to fresh default options.
        /// </summary>
        private PrintOptions printOptions = new PrintOptions();

        /// <summary>
        /// Replaced on each Generate call, so it holds the most recent preview document.
        /// </summary>
        public DocumentBuilder Builder { get; private set; }

        public void ApplyPrintOptions(PrintOptions options) => printOptions = options ?? new PrintOptions();

        /// <summary>Writes the preview PDF into <paramref name="output"/> and returns it, rewound.</summary>
        public Stream Generate(ITextReportPageSource pages, BookmarkMap map, Stream output)
        {
            Builder = new DocumentBuilder();
            WordPdfReportGeneratorCore.SetupPageSetup(Builder, printOptions);
            Builder.Font.Name = "Courier New";
            Builder.Font.Size = 7;
            Builder.ParagraphFormat.LineSpacingRule = LineSpacingRule.Exactly;
            // Exact spacing keeps every line the same height, so a text page fits a predictable
            // number of lines.
            Builder.ParagraphFormat.LineSpacing = 8.5;
            bool first = true;
            while (pages.MoveToNextPage())
            {
                if (!first)
                {
                    Builder.InsertBreak(BreakType.PageBreak);
                }

                first = false;
                // Trailing line breaks are trimmed so no empty paragraph is added at the end of
                // each page.
                foreach (var line in pages.CurrentPage.Content.TrimEnd('\r', '\n').Replace("\r\n", "\n").Split('\n'))
                {
                    // A null map or an empty one skips the lookup: the null count compares as
                    // false.
                    var entry = map?.Map.Count > 0 ? FindHeading(map, line) : null;
                    if (entry != null)
                    {
                        Builder.ParagraphFormat.StyleIdentifier = entry.Style;
                        Builder.StartBookmark(entry.Bookmark);
                        Builder.Writeln(line);
                        Builder.EndBookmark(entry.Bookmark);
                        // Resets the style so the lines after the heading are written as normal
                        // text.
                        Builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
                    }
                    else
                    {
                        Builder.Writeln(line);
                    }
                }
            }

            output.SetLength(0);
            // Heading styles up to level 5 become entries in the PDF outline.
            Builder.Document.Save(output, new PdfSaveOptions { OutlineOptions = { HeadingsOutlineLevels = 5 } });
            output.Position = 0;
            return output;
        }

        private static BookmarkEntry FindHeading(BookmarkMap map, string line)
        {
            var text = line.Trim();
            foreach (var e in map.Map)
            {
                // Lines are compared after trimming, and blank lines never match. The first entry
                // with equal text wins, and any line that repeats a heading's text is styled as
                // that heading again.
                if (text.Length > 0 && (e.DisplayHeader ?? e.Header) == text)
                {
                    return e;
                }
            }

            return null;
        }
    }
}
