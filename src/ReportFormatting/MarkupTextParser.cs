/*
 * Turns marked-up text into calls on a subclass: CleanAndParseData applies the replacement map,
 * splits the text at tags, hands each run to Process, then returns RetrieveResult. The only state
 * during a call is a stack of open tag names; the subclass builds the output. SegmentTextBuilder
 * feeds its replacement hooks into the same walk.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ReportFormatting
{
    /// <summary>
    /// Walks report markup: replaces the entities of the replacement map, then hands each run of text
    /// to Process with the name of the tag around it ("sup", "sub", or empty outside tags). Other tags
    /// are dropped; "br" gives a line break.
    /// </summary>
    public abstract class MarkupTextParser
    {
        /// <summary>
        /// Group 1 holds the slash of a closing tag and group 2 the name, with attributes skipped;
        /// "&lt;/ sub &gt;" gives "/" and "sub".
        /// </summary>
        private static readonly Regex Tags = new Regex(@"<\s*(/?)\s*(\w+)[^>]*>", RegexOptions.Compiled);

        protected abstract void Process(string tagName, string content);

        protected virtual IDictionary<string, string> GetReplacementMap() => new Dictionary<string, string>();

        protected abstract string RetrieveResult();

        protected string CleanAndParseData(string text)
        {
            // Null or empty text comes back as is, without any call to Process or RetrieveResult.
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // Replacements run before tags are found, so a replacement value that contains markup
            // is parsed as tags.
            foreach (var pair in GetReplacementMap())
            {
                text = text.Replace(pair.Key, pair.Value);
            }

            var open = new Stack<string>();
            int last = 0;
            foreach (Match m in Tags.Matches(text))
            {
                // Text before this tag takes the innermost open tag: "a<sup>2</sup>" gives ("",
                // "a") then ("sup", "2").
                if (m.Index > last)
                {
                    Process(open.Count > 0 ? open.Peek() : string.Empty, text.Substring(last, m.Index - last));
                }

                last = m.Index + m.Length;
                var name = m.Groups[2].Value.ToLowerInvariant();
                // The br check comes first, so "<br>", "<br/>" and "</br>" each give a break and
                // leave the stack alone.
                if (name == "br")
                {
                    Process(string.Empty, "\n");
                }
                else if (m.Groups[1].Value == "/")
                {
                    // A closing tag pops the innermost tag whatever its name; an unmatched one is
                    // ignored.
                    if (open.Count > 0)
                    {
                        open.Pop();
                    }
                }
                else if (!m.Value.EndsWith("/>"))
                {
                    // Any other opening tag is pushed too, so text inside "<b>" reaches Process
                    // with "b".
                    open.Push(name);
                }
            }

            // Trailing text, or all of it when there are no tags, takes any tag still open.
            if (last < text.Length)
            {
                Process(open.Count > 0 ? open.Peek() : string.Empty, text.Substring(last));
            }

            return RetrieveResult();
        }

        protected bool IsSuperscript(string tagName) => string.Equals(tagName, "sup", System.StringComparison.OrdinalIgnoreCase);

        protected bool IsSubscript(string tagName) => string.Equals(tagName, "sub", System.StringComparison.OrdinalIgnoreCase);

        protected bool IsWhiteSpace(string content) => string.IsNullOrWhiteSpace(content);
    }

    /// <summary>The same markup walk under the names its other callers use.</summary>
    public abstract class SegmentTextBuilder : MarkupTextParser
    {
        protected virtual IDictionary<string, string> GetReplacements() => GetEntityReplacements();

        protected virtual IDictionary<string, string> GetEntityReplacements() => new Dictionary<string, string>();

        /// <summary>
        /// Routes to GetReplacements, which defaults to GetEntityReplacements, so a subclass may
        /// override either.
        /// </summary>
        protected override IDictionary<string, string> GetReplacementMap() => GetReplacements();

        protected string WalkMessage(string text) => CleanAndParseData(text);
    }
}
