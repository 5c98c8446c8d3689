/*
 * Extension helpers that write table cells through ITableWriter only when a condition holds, or
 * that choose between two texts. Each checks the writer for null first. Helpers taking one text
 * write nothing when the condition is false, so the next cell in the row takes that column;
 * helpers taking two texts always write exactly one cell. SetReferenceTableWidth affects only
 * paged writers that expose a renderer.
 */
using Aspose.Words;



using System;

namespace Reports.TableWriting
{
    internal static class CellWriter
    {
        public static void WriteIf(this ITableWriter writer, bool condition, string s)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            if (condition)
            {
                writer.WriteCell(s);
            }
        }

        /// <summary>
        /// Writes only when result holds, and isError then picks the error or ok text; when result
        /// is false no cell is written at all.
        /// </summary>
        public static void WriteIf(this ITableWriter writer, bool result, bool isError, string error, string ok)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            if (result)
            {
                writer.WriteCell(isError ? error : ok);
            }
        }

        public static void WriteCellIf(this ITableWriter writer, bool condition, int mergePreviousCount, string s, ParagraphAlignment alignment = ParagraphAlignment.Left)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            if (condition)
            {
                // The merge count and alignment pass straight to the writer; alignment defaults to
                // Left.
                writer.WriteCell(mergePreviousCount, alignment, s);
            }
        }

        public static void WriteEmptyRowsIf(this ITableWriter writer, bool condition, int repeatCount)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            if (condition)
            {
                WriteEmptyRows(writer, repeatCount);
            }
        }

        public static void WriteEmptyRows(this ITableWriter writer, int repeatCount)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // Writes repeatCount empty cells in turn; a count of zero or less writes none.
            for (int i = 0; i < repeatCount; i++)
            {
                writer.WriteCell(string.Empty);
            }
        }

        public static void WriteIf(this ITableWriter writer, bool result, string ifTrue, string ifFalse)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.WriteCell(result ? ifTrue : ifFalse);
        }

        public static void SetReferenceTableWidth(this ITableWriter writer, double size)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // For documents that are not paged, or writers without IWidthForceable, the call does
            // nothing.
            if (LayoutOptions.IsPagedDocument(writer))
            {
                if (writer is IWidthForceable standard)
                {
                    standard.Renderer.ReferenceTableWidth = size;
                }
            }
        }

        /// <summary>
        /// Writes <paramref name="ifTrue"/> or <paramref name="ifFalse"/>: always one cell.
        /// </summary>
        public static void AppendConditional(this ITableWriter writer, bool condition, string ifTrue, string ifFalse) => WriteIf(writer, condition, ifTrue, ifFalse);

        /// <summary>
        /// The first row of a merge area carries the value; the rows below it take the other text.
        /// </summary>
        public static void WriteFirstColumnInMergeArea(this ITableWriter writer, bool isFirst, string first, string other) => WriteIf(writer, isFirst, first, other);

        /// <summary>
        /// Writes the cell only when the condition holds.
        /// </summary>
        public static void AddCellIf(this ITableWriter writer, bool condition, string s) => WriteIf(writer, condition, s);

        /// <summary>
        /// Same as AppendConditional: always exactly one cell.
        /// </summary>
        public static void AddCellIf(this ITableWriter writer, bool condition, string ifTrue, string ifFalse) => WriteIf(writer, condition, ifTrue, ifFalse);
    }
}
