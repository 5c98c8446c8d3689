/*
 * Collects report text in a StringBuilder. WriteTo replaces the whole content of an output stream
 * with that text, encoded in the chosen encoding, which is UTF-8 by default.
 */
using System;
using System.IO;
using System.Text;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace TextUtilities {
    internal sealed class MemoryTextWriter : IReportTextWriter {
        private readonly Encoding _encoding;
        private readonly StringBuilder sb = new StringBuilder();

        public MemoryTextWriter(Encoding encoding) {
            _encoding = encoding ?? throw new ArgumentNullException(nameof(encoding));
        }

        public MemoryTextWriter() : this(Encoding.UTF8) { }


        /// <summary>
        /// Counts characters, not encoded bytes.
        /// </summary>
        public long Length => sb.Length;

        public override string ToString() {
            return sb.ToString();
        }

        public void WriteLine(string value) {
            sb.AppendLine(value);
        }

        public void Write(char value) {
            sb.Append(value);
        }

        public void WriteLine() {
            sb.AppendLine();
        }

        public void Write(string value) {
            sb.Append(value);
        }

        /// <summary>
        /// Throws when nothing has been written yet, because index -1 is out of range.
        /// </summary>
        public char GetLastChar() {
            return sb[sb.Length - 1];
        }

        /// <summary>
        /// Rewinds and truncates the stream so no old bytes stay after the new text. leaveOpen
        /// keeps the caller's stream usable once the StreamWriter is disposed, and disposing it
        /// flushes the text.
        /// </summary>
        public void WriteTo(Stream outputStream) {
            outputStream.SeekToBegin();
            if (outputStream.Length != 0) {
                outputStream.SetLength(0);
            }

            using (StreamWriter sw = new StreamWriter(outputStream, _encoding, 4096, true)) {
                sw.Write(sb.ToString());
            }
        }
    }
}
