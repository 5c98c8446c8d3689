using System.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;

namespace TextUtilities
{
    /// <summary>Where a text, CSV or text-preview report is written before it is copied to its file.</summary>
    public interface OutputSink
    {
        void Write(string value);

        void WriteLine(string value);

        void WriteLine();

        /// <summary>Replaces the content of <paramref name="outputStream"/> with what was written.</summary>
        void WriteTo(Stream outputStream);
    }

    /// <summary>A sink that also reports its length and last character.</summary>
    public interface IReportTextWriter : OutputSink, ITextReportSink
    {
    }

    /// <summary>Turns report markup into another text form.</summary>
    public interface ITextConverter
    {
        string Convert(string text);
    }

    /// <summary>The pages of a text report, read one after the other.</summary>
    public interface ITextReportPageSource
    {
        bool HasNextPage { get; }

        TextReportPage CurrentPage { get; }

        bool MoveToNextPage();
    }
}
