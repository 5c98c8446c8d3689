/*
 * Converts report text into plain ASCII-style names. The text is entity-decoded first, then Greek
 * letters, primes, superscripts and non-breaking spaces are replaced with spelled-out forms.
 * Transform is the transformer entry point and just delegates.
 */
using StringTransforms;
using TextUtilities;
using ReportFormatting;

namespace ReportContent
{
    internal sealed class TextSymbolFormatter : IStringTransformer
    {
        public string ConvertSymbols(string text)
        {
            TextConverter converter = new TextConverter();
            // Replacement order matters: multi-character forms such as "ɛt", "γf" and "γv" run
            // before the lone "ɛ" and "γ", so "γf" becomes GammaF rather than Gammaf. Look-alike
            // code points such as ε/ɛ and ɸ/Φ map to the same name.
            return converter.ConvertText(text)
                .Replace("&lt;", "<")
                .Replace("&gt;", ">")
                .Replace("ɛt", "EpsilonT")
                .Replace("ε", "Epsilon")
                .Replace("ɛ", "Epsilon")
                .Replace("ɸ", "Phi")
                .Replace("Φ", "Phi")
                .Replace("γf", "GammaF")
                .Replace("γv", "GammaV")
                .Replace("γ", "Gamma")
                .Replace("α", "Alpha")
                .Replace("β", "Beta")
                .Replace("d’", "dprime")
                .Replace("A’s", "AsPrime")
                .Replace(SymbolText.NonBreakingSpace, " ")
                .Replace("²", "^2")
                .Replace("ν", "nu")
                .Replace("³", "^3");
        }

        public string Transform(string value) => ConvertSymbols(value);

        private sealed class TextConverter : EntityDecoder
        {
        }
    }
}
