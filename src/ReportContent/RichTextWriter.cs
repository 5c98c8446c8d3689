/*
 * Writes report text into an Excel rich-text cell, turning the escaped angle brackets &lt; and
 * &gt; back into < and > first. The nested class only forwards the cell to the inherited rich-text
 * writer.
 */
using Aspose.Words.Drawing;
using ClosedXML.Excel;
using Deformatting;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace ReportContent
{
    internal sealed class RichTextWriter : TextDeformatter
    {
        public void WriteRichText(IXLRichText richText, string text)
        {
            // Null, empty or whitespace-only text skips the replacement and is still passed to
            // ApplyText unchanged.
            if (!string.IsNullOrWhiteSpace(text))
            {
                text = text.Replace("&lt;", "<").Replace("&gt;", ">");
            }

            RichTextContent xmlTextRetriever = new RichTextContent(richText);
            xmlTextRetriever.ApplyText(text);
        }

        private sealed class RichTextContent : Deformatting.RichTextWriter
        {
            public RichTextContent(IXLRichText richText)
                : base(richText)
            {
            }
        }
    }
}
