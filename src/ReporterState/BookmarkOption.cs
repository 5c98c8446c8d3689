using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace ReporterState
{
    /// <summary>An option whose bookmark marks the exact place of its content, not a heading before it.</summary>
    public class BookmarkOption : Option
    {
        public BookmarkOption(Option parent, string bookmarkName)
            : base(parent, bookmarkName)
        {
        }
    }
}
