/*
 * Converts marked-up text to plain text in two passes. The first is the SegmentTextBuilder walk,
 * for which this class supplies the entity table, adds carets to superscripts and collects text in
 * builder. The second applies case-insensitive literal replacements of symbol names from
 * GetReplacements.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using ReportFormatting;

namespace Reports.Csv
{
    internal class SymbolDeformatter : SegmentTextBuilder
    {
        private static readonly Dictionary<string, string> seGeomeshStrings =
            new Dictionary<string, string>
        {
            { "phi", "Phi" },
            { "epsu", "Eps_u" },
            { "epsyt", "Eps_yt" },
            { "epst", "eps_t" },
            { "epss", "eps_s" },
            { " (phis)", ", phi(s)" },
            { " (phic)", ", phi(c)" },
            { "(phis)", ", phi(s)" },
            { "(phic)", ", phi(c)" },
            { "phik", "phi(K)" },
            { "psitop", "Psi(top)" },
            { "psibottom", "Psi(bottom)" },
            { "phiMnx", "phi(Mnx)" },
            { "phiMny", "phi(Mny)" },
            { "phiMn/Mu", "Phi(Mn)/Mu" }
        };
        private static readonly Dictionary<string, string> resultsEsk =
            new Dictionary<string, string>
            {
                { "&Delta;", "Delta" },
                { "&delta;", "Delta" },
                { "&beta;", "Beta" },
                { "&epsilon;", "eps" },
                { "&Phi;s", "phi(s)" },
                { "&Phi;c", "phi(c)" },
                { "&Phi;", "phi" },
                { "&Psi;", "psi" },
                { "&sum;", "Sum" },
                { "&#x278;", "phi" },
                { "\u00A0", " " }
            };
        /// <summary>
        /// Never cleared, so text appended by Process keeps accumulating for the life of the
        /// instance; EntityDeformatter creates a new instance for each call.
        /// </summary>
        private readonly StringBuilder builder = new StringBuilder();

        /// <summary>
        /// Subclasses can return a different table for the second pass.
        /// </summary>
        protected internal virtual IDictionary<string, string> GetReplacements()
        {
            return seGeomeshStrings;
        }

        public string DeformatText(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
            {
                // Null, empty and whitespace-only input is returned as is.
                return s;
            }

            string result = WalkMessage(s);

            // Keys are escaped, so "(" and "/" match literally, and they are matched ignoring
            // case, in the dictionary's enumeration order. Output of an earlier entry can match a
            // later key: in the listed order, "phik" first becomes "Phik" through "phi", and the
            // "phik" entry still matches that, giving "phi(K)".
            foreach (var replacement in GetReplacements())
            {
                result = Regex.Replace(
                    result,
                    Regex.Escape(replacement.Key),
                    replacement.Value,
                    RegexOptions.IgnoreCase);
            }

            return result;
        }

        protected override void Process(string key, string value)
        {
            // A superscript segment "2" is written as "^2"; a whitespace-only superscript gets no
            // caret.
            if (IsSuperscript(key) && !IsWhiteSpace(value))
            {
                builder.Append("^");
            }

            builder.Append(value);
        }

        protected override IDictionary<string, string> GetEntityReplacements()
        {
            return resultsEsk;
        }

        protected override string RetrieveResult()
        {
            return builder.ToString();
        }
    }
}
