/*
 * Two ITextConverter classes built on EntityDecoder, a MarkupTextParser subclass. EntityDecoder
 * gives the parser its entity replacement map and collects each Process result in resultBuilder.
 * ConvertText clears that buffer before each parse, and RetrieveResult returns it.
 * PlainTextConverter puts a caret before superscript content. SuperscriptConverter turns a
 * superscript 2, 3 or 4 into the matching Unicode superscript digit and falls back to the caret
 * for anything else. Each Convert call creates a new decoder, so no output is shared between
 * calls.
 */
using System.Collections.Generic;
using System.Text;

namespace TextUtilities {
    /// <summary>
    /// Strips HTML tags with trying to handle entities
    /// </summary>
    sealed class SuperscriptConverter : ITextConverter {
        public string Convert(string text) {
            SuperscriptConverter.SuperscriptProcessor e = new SuperscriptConverter.SuperscriptProcessor();
            return e.ConvertText(text);
        }

        private sealed class SuperscriptProcessor : EntityDecoder {
            /// <summary>
            /// Content "2" inside a superscript tag becomes "²" on its own, while "10" becomes
            /// "^10". Whitespace-only content and content outside a superscript tag are appended
            /// unchanged.
            /// </summary>
            protected override void Process(string tagName, string content) {
                if (IsSuperscript(tagName) && !IsWhiteSpace(content)) {
                    switch (content) {
                        case "2":
                            resultBuilder.Append("\u00B2");
                            return;
                        case "3":
                            resultBuilder.Append("\u00B3");
                            return;
                        case "4":
                            resultBuilder.Append("\u2074");
                            return;
                        default:
                            resultBuilder.Append("^");
                            break;
                    }
                }

                resultBuilder.Append(content);
            }
        }
    }


    class EntityDecoder : ReportFormatting.MarkupTextParser {
        public string ConvertText(string text) {
            // Clearing first keeps a reused instance from returning output left over from an
            // earlier text.
            resultBuilder.Clear();
            return CleanAndParseData(text);
        }

        /// <summary>
        /// Process each tag
        /// </summary>
        protected override void Process(string tagName, string content) {
            // A superscript holding only whitespace gets no caret.
            if (IsSuperscript(tagName) && !IsWhiteSpace(content)) {
                resultBuilder.Append("^");
            }

            resultBuilder.Append(content);
        }

        /// <summary>
        /// Returns dictionary of html entities
        /// </summary>
        protected override IDictionary<string, string> GetReplacementMap() {
            return Dict;
        }

        protected override string RetrieveResult() {
            return resultBuilder.ToString();
        }

        protected readonly StringBuilder resultBuilder = new StringBuilder();

        /// <summary>
        /// Besides the named entities, the map also turns the non-breaking space character itself
        /// into an ordinary space.
        /// </summary>
        private static readonly Dictionary<string, string> Dict = new Dictionary<string, string> {
            { "&Delta;", "Δ" },
            { "&delta;", "δ" },
            { "&beta;", "β" },
            { "&epsilon;", "ε" },
            { "&Phi;", "Φ" },
            { "&Psi;", "Ψ" },
            { "&sum;", "∑" },
            { "&#x278;", "ɸ" },
            { "\u00A0", " " },
        };
    }


    sealed class PlainTextConverter : ITextConverter {
        public string Convert(string text) {
            EntityDecoder stripper = new EntityDecoder();
            return stripper.ConvertText(text);
        }
    }
}
