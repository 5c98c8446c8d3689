using System.Collections.Generic;

namespace ContourDrawing
{
    /// <summary>
    /// A contour colour scale from the low end to the high end, with the colours for invalid
    /// elements and hatching.
    /// </summary>
    internal interface ContourColorScheme
    {
        IReadOnlyList<ContourColor> Entries { get; }

        ContourColor InvalidElement { get; }

        ContourColor HatchColor { get; }

        int Count { get; }
    }
}
