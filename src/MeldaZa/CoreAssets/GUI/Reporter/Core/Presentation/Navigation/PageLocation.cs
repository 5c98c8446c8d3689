using System;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation
{
    /// <summary>A place in the report viewer: a zero-based page and an offset from its top in viewer units.</summary>
    public sealed class PageLocation
    {
        public int PageIndex { get; set; }

        public double VerticalOffset { get; set; }
    }

    /// <summary>Asks the viewer to show the section of an explorer node.</summary>
    public sealed class NavigationRequestedEventArgs : EventArgs
    {
        public NavigationRequestedEventArgs(ReportContentVisibilityOption options)
        {
            Options = options;
        }

        public ReportContentVisibilityOption Options { get; }
    }
}
