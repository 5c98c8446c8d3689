namespace App.LoadCombinationExport
{
    /// <summary>
    /// Line-based text reader that the importers read field by field.
    /// </summary>
    public interface DataReader
    {
        string ReadString();

        int ReadInt();

        double ReadDouble();

        void AdvanceLine(bool skipEmptyLines = true);

        /// <summary>
        /// Moves to the line after the given keyword line.
        /// </summary>
        void SeekKeyword(string keyword, bool skipEmptyLines = true);

        bool IsLineEmpty();

        bool HasRemainingText();

        void ExpectEndOfLine();

        int CurrentLineNumber();

        /// <summary>
        /// 1-based number of the current line.
        /// </summary>
        int CurrentLine { get; }

        /// <summary>
        /// When set, the next read that uses up its line moves on to the next line that is not
        /// blank; the setting then clears.
        /// </summary>
        void SetSkipBlankLinesWhenReachingEOL(bool skip);
    }

    /// <summary>
    /// The names under which the importers call <see cref="DataReader"/>.
    /// </summary>
    public static class DataReaderExtensions
    {
        public static void ReadCategory(this DataReader reader, string category, bool skipEmptyLines) => reader.SeekKeyword(category, skipEmptyLines);

        public static void MoveToSectionBegin(this DataReader reader, string section, bool skipEmptyLines) => reader.SeekKeyword(section, skipEmptyLines);

        public static void MoveToNextLine(this DataReader reader, bool skipEmptyLines) => reader.AdvanceLine(skipEmptyLines);

        /// <summary>
        /// A section ends at a blank line or at the end of the text.
        /// </summary>
        public static bool IsAtTheEnd(this DataReader reader) => reader.IsLineEmpty();

        public static void MoveToLineEnd(this DataReader reader) => reader.ExpectEndOfLine();

        public static int GetLineNumber(this DataReader reader) => reader.CurrentLineNumber();

        /// <summary>
        /// Leaves a line whose fields are all read, and the blank lines after it.
        /// </summary>
        public static void SkipEmptyLines(this DataReader reader)
        {
            if (!reader.HasRemainingText())
                reader.AdvanceLine(true);
        }
    }
}
