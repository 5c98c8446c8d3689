/*
 * Splits a whole text report on form-feed characters into pages held in memory and hands them out
 * one at a time. The index starts before the first page, so CurrentPage stays null until
 * MoveToNextPage has been called once.
 */
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text {
    public sealed class MemoryTextReportPagesSplitter : TextUtilities.ITextReportPageSource {
        private readonly List<TextReportPage> _pages;

        private int _pageIndex = -1;
        private TextReportPage _currentPage;

        public MemoryTextReportPagesSplitter(string text) {
            // Split always returns at least one element, so an empty text gives one empty page and
            // "a\fb" gives two pages, "a" and "b".
            _pages = text.Split('\f').Select(a => new TextReportPage { Content = a }).ToList();
        }

        public bool HasNextPage => _pageIndex != _pages.Count - 1;

        public TextReportPage CurrentPage {
            get => _currentPage;
            private set => _currentPage = value;
        }

        public bool MoveToNextPage() {
            if (HasNextPage) {
                _pageIndex++;
                CurrentPage = _pages[_pageIndex];
                return true;
            }

            return false;
        }
    }
}
