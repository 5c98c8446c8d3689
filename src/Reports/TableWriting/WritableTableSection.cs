namespace Reports.TableWriting
{
    /// <summary>
    /// Sections write through ITableWriterFactory, so the same section feeds both the CSV and the
    /// deformatted table writers.
    /// </summary>
    internal abstract class WritableTableSection : ReportFormatting.NumberFormatter, ReportElement
    {
        public abstract void Write(ITableWriterFactory builder);
    }
}
