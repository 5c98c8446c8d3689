/*
 * Builds script text line by line for the exporter: the Write overloads append space-separated
 * fields to the current line, StartNewLine and WriteLine add lines, and GetText joins them.
 * Strings are escaped and quoted when needed so ScriptLineReader reads each back as one field, and
 * doubles always carry four decimals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport;

namespace App.LoadCombinationExport
{
    internal sealed class ScriptLineWriter : ExportWriter
    {
        // ----- Constants and fields

        private const string WHITE_SPACE = " ";
        private const string QUOTE = @"""";
        private const string COMMENT_LINE = "// {0}";

        /// <summary>
        /// Starts empty, so StartNewLine or WriteLine must run before any Write: WriteInLine
        /// replaces the entry at _currentLineIndex, which must exist.
        /// </summary>
        private readonly List<string> _lines;
        private int _currentLineIndex;

        // ----- Constructors

        public ScriptLineWriter()
        {
            _lines = new List<string>();
            _currentLineIndex = 0;
        }

        // ----- Properties

        protected string CurrentLine
        {
            get
            {
                if (!_lines.Any())
                    return string.Empty;
                return _lines[_currentLineIndex];
            }
        }

        // ----- Public methods

        public void WriteLine(string str)
        {
            // The text becomes a finished line and a new empty line becomes current, so later
            // fields don't join it.
            _lines.Add(str);
            StartNewLine();
        }

        public void Write(string field)
        {
            // Empty strings, whitespace and quotes force quoting, because unquoted fields are read
            // only up to the first whitespace: the text a"b is written as "a\"b".
            bool hasWhitespace = field.Any(Char.IsWhiteSpace) || string.IsNullOrEmpty(field) || field.Contains(QUOTE);
            string escaped = Escape(field);
            string strLiteral = hasWhitespace
                                    ? string.Format("\"{0}\"", escaped)
                                    : string.Format("{0}", escaped);
            WriteInLine(strLiteral);
        }

        public void Write(int intValue)
        {
            string intLiteral = intValue.ToString();
            WriteInLine(intLiteral);
        }

        public void Write(double doubleValue)
        {
            // Fixed four decimals in the invariant culture: 2.5 becomes 2.5000 and 1234.56789
            // becomes 1234.5679.
            string doubleLiteral = doubleValue.ToString("F4", CultureInfo.InvariantCulture);
            WriteInLine(doubleLiteral);
        }

        public void StartNewLine()
        {
            _lines.Add(string.Empty);
            _currentLineIndex = System.Math.Max(0, _lines.Count - 1);
        }

        public void CommentCurrentLine()
        {
            if (!_lines.Any())
                return;

            // Prefixes the last line with //; after StartNewLine this is the current line.
            int index = _lines.Count - 1;
            _lines[index] = string.Format(COMMENT_LINE, _lines[index]);
        }

        public string GetText()
        {
            // WriteLine and StartNewLine leave an empty last line, so the text then ends with a
            // line break.
            return string.Join(Environment.NewLine, _lines);
        }

        void ExportWriter.WriteCategory(string category) => WriteLine(category);

        public override string ToString() => GetText();

        // ----- Private

        private void WriteInLine(string literal)
        {
            // Fields on one line are separated by a single space.
            string newGenericLine = string.IsNullOrEmpty(CurrentLine)
                                        ? literal
                                        : CurrentLine + " " + literal;
            _lines[_currentLineIndex] = newGenericLine;
        }

        private string Escape(string content)
        {
            // Backslashes are escaped before quotes; in the other order the backslash added before
            // each quote would itself be doubled.
            string[] replaceable = new[] { @"\", @"""" };

            string result = content;
            foreach (string pattern in replaceable)
            {
                string replacement = @"\" + pattern;
                result = result.Replace(pattern, replacement);
            }

            return result;
        }
    }
}
