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
        public static void __na98b554a87e264ef84d66bb4(this TextDeformatter deformatter, IXLRichText richText, string text) => deformatter.WriteRichText(richText, text);

        /// <summary>The text with its markup removed: entities decoded, superscripts marked with "^".</summary>
        public static string __na98b554a87e264ef84d66bb4(this TextDeformatter deformatter, string text) => new PlainTextConverter().Convert(text);
    }
}
