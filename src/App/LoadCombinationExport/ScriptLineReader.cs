/*
 * Tokenizing reader over script text: the constructor splits the input into lines, strips //
 * comments, trims them and records which source lines had a comment. A cursor moves through those
 * lines, and RemainingLinePart holds the unread, trimmed tail of the current line. ReadInt,
 * ReadDouble and ReadString take one token from the front of that tail, while ReadKeyword takes
 * the first token and moves on to the next line. Blank lines are skipped as the cursor moves
 * unless the caller asks otherwise, and parse failures throw ParseException with the 1-based line
 * number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace App.LoadCombinationExport
{
    internal sealed class ScriptLineReader : DataReader
    {
        // ----- Constants and fields

        private const string WHITE_SPACE_REGEX = @"\s+";
        /// <summary>
        /// Matches from the first // to the end of the line.
        /// </summary>
        private const string COMMENT_REGEX = @"\/\/.*$";
        private const Char QUOTE = '"';

        /// <summary>
        /// Unread tail of the current line; tokens are removed from its front as they are read.
        /// </summary>
        private string _remainingLinePart;
        private readonly string _input;
        private readonly List<String> _lines;
        private int _currentLineIndex;
        /// <summary>
        /// 1-based source line numbers of lines that held a comment, so AdvanceLine can treat a
        /// comment-only line as blank even when blank lines are otherwise kept.
        /// </summary>
        private readonly HashSet<int> _linesWithComments = new HashSet<int>();
        /// <summary>
        /// One-shot flag: when set, the next read that empties the current line also moves to the
        /// next non-blank line.
        /// </summary>
        private bool _skipBlankLinesAtEol;

        // ----- Constructors

        public ScriptLineReader(string input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            _lines = getLines(input);
            // Starting at -1 and advancing once puts the cursor on the first non-blank line, or
            // past the end if there is none.
            _currentLineIndex = -1;
            AdvanceLine();
        }

        // ----- Properties

        protected string CurrentLine
        {
            get
            {
                // Past the end the line reads as empty instead of throwing.
                if (_lines.Count <= _currentLineIndex)
                    return string.Empty;
                return _lines[_currentLineIndex];
            }
        }

        protected string RemainingLinePart
        {
            get { return _remainingLinePart; }
            set { _remainingLinePart = value; }
        }

        // ----- Public methods

        public string ReadKeyword()
        {
            // Only the first token is returned; the rest of the line is dropped because the cursor
            // moves straight to the next non-blank line. An empty tail, including the end of
            // input, throws.
            string result = getCurrentKeyword();
            if (string.IsNullOrEmpty(result))
                throw new ParseException("Cannot read keyword", _currentLineIndex + 1);
            AdvanceLine();
            return result;
        }

        public string ReadString()
        {
            return getCurrentString();
        }

        public int ReadInt()
        {
            string val = getCurrentKeyword();
            // Default int parsing, with no NumberStyles or culture passed.
            if (!int.TryParse(val, out int result))
                throw new ParseException("Cannot read field of type int", _currentLineIndex + 1);
            // The token is removed only after a successful parse.
            moveText(val);
            return result;
        }

        public double ReadDouble()
        {
            string val = getCurrentKeyword();
            // NumberStyles.Any with the invariant culture accepts signs, exponents, a dot decimal
            // and comma thousands separators: 1,250.5 reads as 1250.5.
            if (!double.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out double result))
                throw new ParseException("Cannot read field of type double", _currentLineIndex + 1);
            moveText(val);
            return result;
        }

        public void AdvanceLine(bool skipEmptyLines = true)
        {
            // Always moves at least one line; further blank lines are skipped by recursion.
            _currentLineIndex++;
            var hasNext = (_currentLineIndex < _lines.Count);

            // Past the last line the tail becomes empty, so reads there throw ParseException.
            RemainingLinePart = hasNext ? _lines[_currentLineIndex].Trim() : string.Empty;

            if (hasNext)
            {
                var emptyLine = string.IsNullOrWhiteSpace(RemainingLinePart);
                var hasComment = _linesWithComments.Contains(CurrentLineNumber());
                // A line that is blank after comment removal is skipped when skipEmptyLines is
                // true or when it held a comment, so a comment-only line is always skipped while a
                // truly empty line is kept with skipEmptyLines false.
                if (emptyLine && hasComment || emptyLine && skipEmptyLines)
                    AdvanceLine(skipEmptyLines);
            }
        }

        public string ReadCurrentLineRaw()
        {
            // Returns the whole stripped line, ignoring anything already read from it, then moves
            // on; the cursor must not be past the end.
            string result = _lines[_currentLineIndex].Trim();
            AdvanceLine();
            return result;
        }

        public Boolean IsAtEnd()
        {
            return _currentLineIndex >= _lines.Count;
        }

        public int CurrentLineNumber()
        {
            return _currentLineIndex + 1;
        }

        /// <summary>
        /// Explicit DataReader member giving the same 1-based number.
        /// </summary>
        int DataReader.CurrentLine => CurrentLineNumber();

        public void SetSkipBlankLinesWhenReachingEOL(bool skip)
        {
            _skipBlankLinesAtEol = skip;
        }

        public void SeekKeyword(string keyword, Boolean skipEmptyLines = true)
        {
            // The upper-cased keyword is compared case-sensitively with whole stripped lines, so
            // only a line holding just the keyword in capitals matches; the first such line wins.
            string queryKeyword = keyword.ToUpperInvariant();

            int index = _lines.FindIndex(x => string.Equals(x, queryKeyword));
            if (index == -1)
                throw new ParseException("Cannot find " + queryKeyword + " keyword");

            // The cursor can jump backwards as well as forwards; AdvanceLine then moves to the
            // line after the keyword.
            _currentLineIndex = index;
            AdvanceLine(skipEmptyLines);
        }

        public Boolean IsLineEmpty()
        {
            // Looks at the stored line, not at what remains unread.
            return IsAtEnd() || string.IsNullOrEmpty(_lines[_currentLineIndex]);
        }

        public Boolean HasRemainingText()
        {
            return !string.IsNullOrEmpty(RemainingLinePart.Trim());
        }

        public void ExpectEndOfLine()
        {
            // Any unread token left on the current line is an error, reported with the localized
            // message and the line number.
            if (HasRemainingText())
                throw new ParseException(Strings.StringExpectedEndOfLine.Dot(), CurrentLineNumber());
        }

        // ----- Private methods

        private List<String> getLines(string input)
        {
            // Each input line yields exactly one entry, even when blank, so list index + 1 stays
            // equal to the source line number kept in _linesWithComments and used in errors.
            List<String> result = new List<string>();

            int sourceLineNumber = 1;
            _linesWithComments.Clear();

            string line;
            using (var reader = new StringReader(input))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    string stripped = removeComments(line);
                    // A changed line means the regex removed something, so the line had a //.
                    Boolean hasComment = line != stripped;
                    string onlyCode = stripped.Trim();
                    result.Add(onlyCode);

                    if (hasComment)
                    {
                        _linesWithComments.Add(sourceLineNumber);
                    }

                    sourceLineNumber++;
                }
            }

            return result;
        }

        private string removeComments(string line)
        {
            return System.Text.RegularExpressions.Regex.Replace(line, COMMENT_REGEX, string.Empty);
        }

        private string getCurrentString()
        {
            string actualLine = RemainingLinePart;
            if (string.IsNullOrEmpty(actualLine))
                throw new ParseException("Cannot read field of type string", _currentLineIndex + 1);

            // Unquoted fields end at the first whitespace; quoted fields may hold spaces and
            // backslash-escaped quotes.
            bool hasQuotes = actualLine.First() == QUOTE;
            if (!hasQuotes)
            {
                string wholeField = getCurrentKeyword();
                string result = unescape(wholeField);
                moveText(wholeField);
                return result;
            }

            // Matches a quote, then any mix of backslash-escaped characters and non-quote
            // characters, then a closing quote: for the tail "a \"b\"" 5 the quoted part matches,
            // unescape gives a "b", and 5 is left unread.
            string pattern = @"\""(\\.|[^\""])*\""";
            var match = Regex.Match(actualLine, pattern);
            // Without a closing quote the result is empty and nothing is consumed.
            if (!match.Success)
                return string.Empty;

            string literal = match.Value;
            string value = unescape(literal);
            moveText(match.Value);
            return value;
        }

        private void moveText(string text)
        {
            var length = text.Length;
            // Removes as many characters as the token just read from the front of the tail;
            // trimming again makes the next token start at index 0.
            RemainingLinePart = RemainingLinePart.Remove(0, length).Trim();
            if (_skipBlankLinesAtEol && RemainingLinePart.Length == 0)
            {
                // Cleared before advancing so the flag affects only one line end.
                _skipBlankLinesAtEol = false;
                AdvanceLine(true);
            }
        }

        private string unescape(string content)
        {
            // Escaped quotes are restored before escaped backslashes, then one pair of enclosing
            // quotes is removed: the literal "C:\\x" becomes C:\x.
            string result = content.Replace(@"\" + QUOTE, QUOTE.ToString()).Replace(@"\\", @"\");

            bool isWrappedInDoubleQuotes = result.FirstOrDefault() == QUOTE && result.LastOrDefault() == QUOTE;
            return isWrappedInDoubleQuotes ? result.Substring(1, result.Length - 2) : result;
        }

        private string getCurrentKeyword()
        {
            // Breaking a single string by spaces, brings an array for all keywords in that line. The first keyword
            // would be our current one. In case white space is returned, the content is empty string.
            string word = Regex.Split(RemainingLinePart, WHITE_SPACE_REGEX).FirstOrDefault();
            if (!string.IsNullOrEmpty(word))
                return word;

            return string.Empty;
        }
    }
}
