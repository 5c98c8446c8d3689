using Aspose.Words;
using Aspose.Words.Layout;

namespace ReportLayout
{
    /// <summary>A generated Word/PDF document with its page layout, for navigating to its sections.</summary>
    public interface LayoutDocument
    {
        Document Document { get; }

        DocumentBuilder Builder { get; }

        LayoutCollector LayoutCollector { get; }

        LayoutEnumerator LayoutEnumerator { get; }
    }
}
