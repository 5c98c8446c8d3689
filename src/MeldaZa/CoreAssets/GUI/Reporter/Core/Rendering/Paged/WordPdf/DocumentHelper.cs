using System.IO;
using Aspose.Words;
using Aspose.Words.Saving;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf
{
    /// <summary>Document helpers of the graphical reporter.</summary>
    public static class DocumentHelper
    {
        /// <summary>Prepares the document engine; the stand-in engine needs nothing.</summary>
        public static void Initialize()
        {
        }

        /// <summary>Saves the first page as a picture, <paramref name="scale"/> times the screen resolution.</summary>
        public static void SaveAsImage(Document document, Stream stream, SaveFormat format, double scale, object options)
        {
            document.Save(stream, new ImageSaveOptions(format) { PageIndex = 0, Scale = (float)scale });
        }
    }
}
