/*
 * TextReportPageReader reads report pages one at a time from a text stream, where any line that
 * starts with a form feed begins a new page. StreamTextWriter writes report text straight to a
 * stream through a buffered StreamWriter. It remembers the last character written and can copy
 * everything written so far into another stream.
 */
using System.IO;
using System.Linq;
using System.Text;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace TextUtilities {
    internal sealed class TextReportPageReader : ITextReportPageSource {
        private readonly StringBuilder currentPageSb = new StringBuilder();
        private readonly Stream stream;
        private readonly StreamReader reader;
        private bool _hasNextPage;
        private TextReportPage _currentPage;

        public TextReportPageReader(Stream stream) {
            this.stream = stream ?? throw new System.ArgumentNullException("stream");
            // Starts true so the first MoveToNextPage call reads.
            HasNextPage = true;
            this.reader = new StreamReader(stream);
        }

        public bool HasNextPage {
            get => this._hasNextPage;
            private set => this._hasNextPage = value;
        }

        public TextReportPage CurrentPage {
            get => this._currentPage;
            private set => this._currentPage = value;
        }

        /// <summary>
        /// Reads until a line that starts with a form feed. That line, without the form feed, is
        /// kept as the next page's first line. Input "a\n\fb\nc" gives "a" then "b" and "c", with
        /// HasNextPage false after the second call. Lines are rejoined with Environment.NewLine,
        /// and a form feed in the middle of a line does not split the page. The result is false
        /// only when the page read is empty.
        /// </summary>
        public bool MoveToNextPage() {
            string nextPageFirstLine = null;
            HasNextPage = false;

            string line;
            while ((line = this.reader.ReadLine()) != null) {
                if (line.Length > 0 && line[0] == '\f') {
                    nextPageFirstLine = line;
                    break;
                }

                this.currentPageSb.AppendLine(line);
            }

            CurrentPage = new TextReportPage(this.currentPageSb.ToString());
            bool result = this.currentPageSb.Length > 0;
            this.currentPageSb.Clear();

            if (nextPageFirstLine != null) {
                nextPageFirstLine = nextPageFirstLine.Substring(1);
                this.currentPageSb.AppendLine(nextPageFirstLine);
                HasNextPage = true;
            }

            return result;
        }
    }


    sealed class StreamTextWriter : System.IDisposable, IReportTextWriter {
        private readonly StreamWriter _writer;
        private char _lastChar;

        public StreamTextWriter(Stream stream, Encoding encoding) {
            // leaveOpen means Dispose closes the writer but leaves the caller's stream open.
            _writer = new StreamWriter(stream, encoding, 4096, leaveOpen: true);
        }

        public StreamTextWriter(Stream stream) : this(stream, System.Text.Encoding.UTF8) { }


        /// <summary>
        /// Base stream length in bytes, which leaves out text still held in the writer's buffer.
        /// </summary>
        public long Length => _writer.BaseStream.Length;

        public void Flush() {
            _writer.Flush();
        }

        public void WriteLine(string value) {
            _writer.Write(value);
            _writer.Write(System.Environment.NewLine);
            // '\n' is recorded whatever newline sequence the platform uses.
            _lastChar = '\n';
        }

        public void Write(char value) {
            _writer.Write(value);
            _lastChar = value;
        }

        public void WriteLine() {
            _writer.Write(System.Environment.NewLine);
            _lastChar = '\n';
        }

        public void Write(string value) {
            // Null or empty values leave the last character unchanged.
            if (string.IsNullOrEmpty(value))
                return;
            _writer.Write(value);
            _lastChar = value.Last();
        }

        public char GetLastChar() {
            return _lastChar;
        }

        /// <summary>
        /// Flushes, copies the whole base stream from its start into the truncated output, then
        /// restores the position so later writes still append. Both streams must support seeking.
        /// </summary>
        public void WriteTo(Stream outputStream) {
            _writer.Flush();

            var currentPosition = _writer.BaseStream.Position;
            _writer.BaseStream.SeekToBegin();

            outputStream.SeekToBegin();
            outputStream.SetLength(0);
            _writer.BaseStream.CopyTo(outputStream);

            _writer.BaseStream.Position = currentPosition;
        }

        public void Dispose() {
            _writer.Dispose();
        }
    }
}
