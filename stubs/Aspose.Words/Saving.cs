// Stands in for Aspose.Words.Saving: the save options the reports pass to Document.Save.
namespace Aspose.Words.Saving
{
    public abstract class SaveOptions
    {
        public bool MemoryOptimization { get; set; }

        public abstract SaveFormat SaveFormat { get; }
    }

    public sealed class OoxmlSaveOptions : SaveOptions
    {
        public override SaveFormat SaveFormat => SaveFormat.Docx;
    }

    public sealed class OutlineOptions
    {
        /// <summary>Deepest bookmark level listed in the PDF outline (0 lists none).</summary>
        public int DefaultBookmarksOutlineLevel { get; set; }

        /// <summary>Deepest heading level listed in the PDF outline (0 lists none).</summary>
        public int HeadingsOutlineLevels { get; set; }
    }

    public sealed class PdfSaveOptions : SaveOptions
    {
        public override SaveFormat SaveFormat => SaveFormat.Pdf;

        public OutlineOptions OutlineOptions { get; } = new OutlineOptions();
    }

    /// <summary>Saves one page as a picture.</summary>
    public sealed class ImageSaveOptions : SaveOptions
    {
        private readonly SaveFormat format;

        public ImageSaveOptions(SaveFormat format) { this.format = format; }

        public override SaveFormat SaveFormat => format;

        public int PageIndex { get; set; }

        public float Resolution { get; set; } = 96;

        public float Scale { get; set; } = 1;
    }
}
