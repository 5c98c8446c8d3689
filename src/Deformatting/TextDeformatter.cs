using ClosedXML.Excel;
using TextUtilities;

namespace Deformatting
{
    /// <summary>Writes report markup (sub- and superscripts, entities) into Excel rich text.</summary>
    internal interface TextDeformatter
    {
        void WriteRichText(IXLRichText richText, string text);
    }

    internal static class TextDeformatterExtensions
    {
        /// <summary>The text with its markup removed: entities decoded, superscripts marked with "^".</summary>
        public static string ToPlainText(this TextDeformatter deformatter, string text) => new PlainTextConverter().Convert(text);
    }
}
