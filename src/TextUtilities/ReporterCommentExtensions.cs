/*
 * Helpers that write raw content wrapped in Comment/CDATA markers, either into a StringBuilder or
 * through a ContentRenderer. Alongside them are plain data holders for table cells, table rows and
 * table-of-contents entries. The renderer helpers assume a comment is already open:
 * WriteElementStart closes it, then opens the element and its CDATA, and WriteElementEnd closes
 * both and opens a new comment.
 */
using System;
using System.Linq;
using System.Text;
using Aspose.Words;

namespace TextUtilities {
    static class ReportCommentHelpers {
        public static void StartComment(this StringBuilder sb) {
            sb.AppendLine(CommentStart);
        }

        public static void EndComment(this StringBuilder sb) {
            sb.AppendLine(CommentEnd);
        }

        public static void StartComment(this Reports.TableWriting.ContentRenderer renderer) {
            renderer.WriteLine(CommentStart, StyleIdentifier.BodyText);
        }

        /// <summary>
        /// Name "Data" with attributes id="1" gives &lt;Data id="1"&gt;. Attributes are inserted as
        /// given, so an empty string leaves "&lt;Data &gt;".
        /// </summary>
        public static void WriteElementStart(
            this Reports.TableWriting.ContentRenderer renderer,
            string name,
            string attributes
        ) {
            renderer.EndComment();
            renderer.WriteLine(string.Format("<{0} {1}>", name, attributes), StyleIdentifier.BodyText);
            renderer.WriteLine("<![CDATA[", StyleIdentifier.BodyText);
        }

        public static void WriteElementEnd(this Reports.TableWriting.ContentRenderer renderer, string name) {
            renderer.WriteLine("]]>", StyleIdentifier.BodyText);
            renderer.WriteLine(string.Format("</{0}>", name), StyleIdentifier.BodyText);
            renderer.StartComment();
        }

        public static void EndComment(this Reports.TableWriting.ContentRenderer renderer) {
            renderer.WriteLine(CommentEnd, StyleIdentifier.BodyText);
        }


        /// <summary>
        /// Each marker carries a newline on both sides, and AppendLine or WriteLine adds another
        /// after it.
        /// </summary>
        static readonly string CommentStart = Environment.NewLine + "<Comment><![CDATA[" + Environment.NewLine;
        static readonly string CommentEnd = Environment.NewLine + "]]></Comment>" + Environment.NewLine;
    }


    [System.Diagnostics.DebuggerDisplay("C:{CellIndex} - \"{Value}\"")]
    public sealed class TableCell {
        private string _value;
        private ParagraphAlignment _alignment;
        private int _merge;
        private int _cellIndex;
        private bool _forceIsMerged;

        public string Value {
            get => this._value;
            set => this._value = value;
        }

        public ParagraphAlignment Alignment {
            get => this._alignment;
            set => this._alignment = value;
        }

        public int Merge {
            get => this._merge;
            set => this._merge = value;
        }

        /// <summary>
        /// True when the span is over one cell or when forced. A Merge of 0 or 1 counts as
        /// unmerged.
        /// </summary>
        public bool IsMerged => ForceIsMerged || Merge > 1;

        public int CellIndex {
            get => this._cellIndex;
            set => this._cellIndex = value;
        }

        public bool ForceIsMerged {
            get => this._forceIsMerged;
            set => this._forceIsMerged = value;
        }
    }


    [System.Diagnostics.DebuggerDisplay("Cells: {Cells.Count}")]
    public sealed class TableRow {
        private System.Collections.Generic.List<TableCell> _cells;

        public TableRow() {
            this.Cells = new System.Collections.Generic.List<TableCell>();
        }

        public System.Collections.Generic.List<TableCell> Cells {
            get => this._cells;
            private set => this._cells = value;
        }

        /// <summary>
        /// Matches on CellIndex, not list position. It returns null when no cell matches and the
        /// first match when there are duplicates.
        /// </summary>
        public TableCell FindCell(int index) {
            return this.Cells.FirstOrDefault(a => a.CellIndex == index);
        }
    }


    [System.Diagnostics.DebuggerDisplay("{Number} {HeaderPath}")]
    public sealed class TocEntry {
        private string _number;
        private string _headerPath;
        private string _header;
        private int _level;
        private MeldaZa.CoreAssets.GUI.Reporter.Core.Data.Option _option;

        public string Number {
            get => this._number;
            set => this._number = value;
        }

        public string HeaderPath {
            get => this._headerPath;
            set => this._headerPath = value;
        }

        public string Header {
            get => this._header;
            set => this._header = value;
        }

        public int Level {
            get => this._level;
            set => this._level = value;
        }

        public MeldaZa.CoreAssets.GUI.Reporter.Core.Data.Option Option {
            get => this._option;
            set => this._option = value;
        }
    }
}
