/*
 * Maps a selected report outline option to a page and vertical position in a rendered PDF, then
 * scrolls a Telerik PDF viewer there. Navigate checks its arguments and reads the first page's
 * height. It asks GetOutlineLocation for a page index and offset, then queues a page or
 * destination jump on the application thread. Outline and bookmark lookups both fall back to the
 * first enabled, checked descendant that FlattenDescendants yields when the option's own bookmark
 * is not found. GetBookmarkLocation does a similar search over an Aspose.Words layout and scales
 * layout points into viewer units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;
using Aspose.Words;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using ReportDocuments;
using ReportLayout;
using ReportOutline;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed.UI;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation
{
    public static class NavigationHelper
    {
        /// <summary>
        /// Throws on any null argument. It returns without moving when the first page's height is
        /// missing or NaN, when no location is found, or when the page index is past the viewer's
        /// pages.
        /// </summary>
        public static void Navigate(DocumentGenerator documentGenerator, DocumentContentOptionsCore options, RadPdfViewer viewer, NavigationRequestedEventArgs args)
        {
            if (documentGenerator == null)
            {
                throw new ArgumentNullException("documentGenerator");
            }

            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            if (viewer == null)
            {
                throw new ArgumentNullException("viewer");
            }

            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            var benchmark = new Benchmark("Navigate document");

            // This first page's height scales every offset, so each page is treated as having the
            // first page's height.
            var pageHeight = viewer.Document?.Pages.FirstOrDefault()?.ActualHeight;

            if (!pageHeight.HasValue || double.IsNaN(pageHeight.Value))
            {
                return;
            }

            // Find location
            var destination = GetOutlineLocation(documentGenerator, options, args.Options, pageHeight.Value);

            if (destination == null)
            {
                return;
            }

            benchmark.AddCheckpoint("Find location");

            // Find RadFixedPage by index
            var fixedPage = viewer.Document?.Pages.ElementAtOrDefault(destination.PageIndex);

            if (fixedPage == null)
            {
                return;
            }

            // Navigate to page or to vertical offset 
            if (viewer.ScaleMode == ScaleMode.FitToPage)
            {
                LayoutHelper.BeginInvokeOnApplicationThread(() => Ignore.Exception<Exception>(() => viewer.GoToPage(fixedPage.PageNo), null));
                return;
            }

            // Little inset
            const double Delta = 18;
            // Move inside and check that length don't exceeded 0
            double verticalOffset = destination.VerticalOffset - Delta;
            verticalOffset = Math.Max(0, verticalOffset);

            // Move to location
            LayoutHelper.BeginInvokeOnApplicationThread(() => Ignore.Exception<Exception>(() => viewer.GoToDestination(new Telerik.Windows.Documents.Fixed.Model.Navigation.Location { Page = fixedPage, Top = verticalOffset }), null));
        }

        /// <summary>
        /// This is a lazy, iterative pre-order walk that yields the root first. Children are pushed
        /// in reverse so they pop in their original order. The visited set keeps shared nodes or
        /// cycles from being yielded twice.
        /// </summary>
        public static IEnumerable<ReportContentVisibilityOption> FlattenDescendants(this ReportContentVisibilityOption root)
        {
            var visited = new HashSet<ReportContentVisibilityOption>();
            var stack = new Stack<ReportContentVisibilityOption>();

            stack.Push(root);

            while (stack.Count > 0)
            {
                var option = stack.Pop();

                // A child can be pushed twice before its first visit, and this check skips the
                // second copy.
                if (!visited.Add(option))
                {
                    continue;
                }
                    
                yield return option;

                foreach (var child in option.Children.Where(t => !visited.Contains(t)).Reverse())
                {
                    stack.Push(child);
                }
            }
        }

        /// <summary>
        /// Returns null when the option is disabled or explicitly unchecked. A null IsChecked
        /// counts as allowed here.
        /// </summary>
        public static PageLocation GetOutlineLocation(DocumentGenerator documentGenerator, DocumentContentOptionsCore options, ReportContentVisibilityOption rootViewModel, double pageSize)
        {
            if (rootViewModel.IsEnabled && rootViewModel.IsChecked != false)
            {
                var entry = GetNavigationEntry(documentGenerator, options, rootViewModel);

                if (entry != null)
                {
                    // Without a PageSize, the raw Top is used unscaled, or 0 when Top is null.
                    var top = entry.Top ?? 0;

                    if (entry.Top.HasValue && entry.PageSize.HasValue)
                    {
                        // Top is flipped and measured from the other page edge, then scaled. For
                        // example, PageSize 842, Top 742 and pageSize 1100 give 100 / 842 × 1100 ≈
                        // 130.6.
                        top = (entry.PageSize.Value - entry.Top.Value) / entry.PageSize.Value * pageSize;
                    }

                    return new PageLocation { PageIndex = entry.PageIndex, VerticalOffset = top };
                }
            }

            return null;
        }

        public static PageLocation GetBookmarkLocation(LayoutDocument layoutDocument, ReportContentVisibilityOption rootViewModel, double pageSize)
        {
            // For a BookmarkOption, the bookmark's own top is used. For other options, the search
            // walks back to the preceding heading and uses its top minus its height.
            var isStructured = rootViewModel.DocumentOption is ReporterState.BookmarkOption;

            Node result = string.IsNullOrWhiteSpace(rootViewModel.DocumentOption.BookmarkName) ? null : GetBookmarkStart(layoutDocument, rootViewModel.DocumentOption.BookmarkName);

            if (result == null)
            {
                // Skip(1) drops the option itself. Here a null IsChecked counts as checked, unlike
                // the fallback in GetNavigationEntry.
                rootViewModel = rootViewModel.FlattenDescendants().Skip(1).FirstOrDefault(t => t.IsEnabled && (t.IsChecked ?? true));

                if (rootViewModel == null)
                {
                    return null;
                }

                result = GetBookmarkStart(layoutDocument, rootViewModel.DocumentOption.BookmarkName);
            }

            if (result == null)
            {
                return null;
            }

            var startPageIndex = layoutDocument.LayoutCollector.GetStartPageIndex(result);

            if (startPageIndex <= 0)
            {
                return null;
            }

            var node = result;

            if (!isStructured)
            {
                node = GetHeaderStart(layoutDocument.Document, result) ?? result;
            }

            var entity = layoutDocument.LayoutCollector.GetEntity(node);
            layoutDocument.LayoutEnumerator.Current = entity;

            var top = isStructured ? layoutDocument.LayoutEnumerator.Rectangle.Top : layoutDocument.LayoutEnumerator.Rectangle.Top - layoutDocument.LayoutEnumerator.Rectangle.Height;
            // Converts layout points to viewer units using the builder's page height. For example,
            // top 421, page height 842 and pageSize 1100 give 550.
            var verticalOffset = top / layoutDocument.Builder.PageSetup.PageHeight * pageSize;

            return new PageLocation { PageIndex = startPageIndex - 1, VerticalOffset = verticalOffset };
        }

        private static OutlineItem FindNavigationEntry(DocumentGenerator documentGenerator, DocumentContentOptionsCore options, ReportContentVisibilityOption rootViewModel)
        {
            // The first match is found by ordinal, case-sensitive bookmark name. A match on the
            // outline title is tried only when IsSafeOutlinesEntries allows it for this option.
            var entry = documentGenerator.Outlines.FirstOrDefault(t => string.Equals(t.BookmarkName, rootViewModel.DocumentOption.BookmarkName, StringComparison.Ordinal));

            if (entry == null && options.IsSafeOutlinesEntries(rootViewModel.DocumentOption))
            {
                entry = documentGenerator.Outlines.FirstOrDefault(t => string.Equals(t.Title, rootViewModel.DocumentOption.BookmarkName, StringComparison.Ordinal));
            }

            return entry;
        }

        private static OutlineItem GetNavigationEntry(DocumentGenerator documentGenerator, DocumentContentOptionsCore options, ReportContentVisibilityOption rootViewModel)
        {
            var entry = FindNavigationEntry(documentGenerator, options, rootViewModel);

            if (entry != null)
            {
                return entry;
            }

            // Only the first enabled descendant whose IsChecked is exactly true is tried. Deeper
            // matches after it are not considered.
            rootViewModel = rootViewModel.FlattenDescendants().Skip(1).FirstOrDefault(t => t.IsEnabled && (t.IsChecked ?? false));

            if (rootViewModel == null || !rootViewModel.IsEnabled)
            {
                return null;
            }

            return rootViewModel.IsChecked != true ? null : FindNavigationEntry(documentGenerator, options, rootViewModel);
        }

        private static BookmarkStart GetBookmarkStart(LayoutDocument layoutDocument, string bookmarkName)
        {
            if (string.IsNullOrWhiteSpace(bookmarkName))
            {
                return null;
            }

            // The search also accepts a bookmark whose name equals Limit(40) of the requested
            // name. The first match in document order wins.
            var bookmarkNameLimit = bookmarkName.Limit(40);

            return layoutDocument.Document
                .GetChildNodes(NodeType.BookmarkStart, true)
                .OfType<BookmarkStart>()
                .FirstOrDefault(a => a.Name == bookmarkName || a.Name == bookmarkNameLimit);
        }

        /// <summary>
        /// Walks backwards in pre-order from the bookmark to the nearest Heading1, Heading2 or
        /// Heading3 paragraph. It returns null when none precedes it, and the caller then falls
        /// back to the bookmark itself.
        /// </summary>
        private static Node GetHeaderStart(Document document, Node bookmark)
        {
            Node node = bookmark;

            while (node != null)
            {
                // Check that node is heading
                if (node.NodeType == NodeType.Paragraph &&
                    (((Aspose.Words.Paragraph)node).ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading1 || ((Aspose.Words.Paragraph)node).ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading2 || ((Aspose.Words.Paragraph)node).ParagraphFormat.StyleIdentifier == StyleIdentifier.Heading3))
                {
                    break;
                }

                node = node.PreviousPreOrder(document);
            }

            return node;
        }
    }
}
