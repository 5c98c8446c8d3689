namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport
{
    /// <summary>
    /// Line-based text writer that the exporters fill field by field.
    /// </summary>
    public interface ExportWriter
    {
        /// <summary>
        /// Writes the text as a whole line of its own, such as a section keyword.
        /// </summary>
        void WriteCategory(string category);

        /// <summary>
        /// Appends one field to the current line.
        /// </summary>
        void Write(string field);

        void Write(int value);

        void StartNewLine();

        void CommentCurrentLine();

        string GetText();
    }

    /// <summary>
    /// The names under which the exporters call <see cref="ExportWriter"/>.
    /// </summary>
    public static class ExportWriterExtensions
    {
        /// <summary>
        /// Writes the value as the only field of a line; an empty label stays a quoted field.
        /// </summary>
        public static void WriteLine(this ExportWriter writer, string field)
        {
            writer.Write(field ?? string.Empty);
            writer.StartNewLine();
        }

        public static void WriteLine(this ExportWriter writer, int value)
        {
            writer.Write(value);
            writer.StartNewLine();
        }

        public static void WriteEmptyLine(this ExportWriter writer) => writer.StartNewLine();

        public static string GetContent(this ExportWriter writer) => writer.GetText();

        public static void AppendLine(this ExportWriter writer, string category) => writer.WriteCategory(category);

        public static void AppendLine(this ExportWriter writer) => writer.StartNewLine();

        /// <summary>
        /// A missing value is written as an empty field.
        /// </summary>
        public static void AppendField(this ExportWriter writer, string field) => writer.Write(field ?? string.Empty);

        public static void AppendField(this ExportWriter writer, int value) => writer.Write(value);
    }
}
