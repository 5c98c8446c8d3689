/*
 * Supplies symbol strings for report text, written with <sub> and <sup> tags for subscripts and
 * superscripts and "</br>" for line breaks, so the strings carry that markup rather than applied
 * formatting.
 */
namespace ReportFormatting
{
    internal static class SymbolText
    {
        public static string NonBreakingSpace => "\u00A0";

        public static string NewLine => "</br>";

        public static string KsSymbol => "K" + Subscript("s");

        public static string KpSymbol => "K" + Subscript("p");

        public static string QaSymbol => "Q" + Subscript("a");

        public static string fPrimc => "f'" + Subscript("c");

        /// <summary>
        /// FySymbol and TwSymbol are static fields set once at type initialization, while the =&gt;
        /// members build their string on each read.
        /// </summary>
        public static string FySymbol = "f" + Subscript("y");

        public static string WcSymbol => "W" + Subscript("c");

        public static string EcSymbol => "E" + Subscript("c");

        public static string PoissonSymbol => "ν";

        public static string TwSymbol = "tw";

        public static string EsSymbol => "E" + Subscript("s");

        public static string DSymbol => "D";

        public static string BSymbol => "B";

        public static string KnsSymbol => "K" + Subscript("ns");

        public static string ESymbol => "E";

        public static string FlangeThicknessSymbol => "tf";

        /// <summary>
        /// Wraps text unchanged, so any markup already in text stays inside the tag.
        /// </summary>
        public static string Superscript(string text)
        {
            return $"<sup>{text}</sup>";
        }

        public static string Subscript(string text)
        {
            return $"<sub>{text}</sub>";
        }
    }
}
