// Stands in for Aspose.Words.Layout: page positions of nodes, read from the stand-in's own page layout.
using System.Drawing;

namespace Aspose.Words.Layout
{
    public sealed class LayoutCollector
    {
        private DocumentLayout layout;

        public LayoutCollector(Document doc) { Document = doc; }

        public Document Document { get; }

        internal DocumentLayout Layout => layout ?? (layout = DocumentLayout.Build(Document));

        /// <summary>1-based page the node starts on; 0 when the node is not laid out (e.g. in a header).</summary>
        public int GetStartPageIndex(Node node) => Layout.NodePositions.TryGetValue(node, out var p) ? p.Key : 0;

        public int GetEndPageIndex(Node node) => GetStartPageIndex(node);

        /// <summary>A layout entity for the node, to hand to <see cref="LayoutEnumerator.Current"/>.</summary>
        public object GetEntity(Node node) => Layout.NodePositions.TryGetValue(node, out var p) ? new LayoutEntity(p.Key, p.Value) : null;

        public void Clear() => layout = null;
    }

    internal sealed class LayoutEntity
    {
        public LayoutEntity(int page, RectangleF rect) { PageIndex = page; Rectangle = rect; }

        public int PageIndex { get; }

        public RectangleF Rectangle { get; }
    }

    public sealed class LayoutEnumerator
    {
        private LayoutEntity current;

        public LayoutEnumerator(Document doc) { Document = doc; }

        public Document Document { get; }

        public object Current { get => current; set => current = value as LayoutEntity; }

        /// <summary>Position of the current entity in points from the page's top left corner.</summary>
        public RectangleF Rectangle => current?.Rectangle ?? RectangleF.Empty;

        public int PageIndex => current?.PageIndex ?? 0;
    }
}
