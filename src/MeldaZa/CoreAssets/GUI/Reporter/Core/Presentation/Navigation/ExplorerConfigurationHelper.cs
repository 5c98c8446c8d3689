using System;
using System.Collections.Generic;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation
{
    /// <summary>
    /// The saved layout of the report explorer: the titles of the expanded nodes, separated by ';'.
    /// </summary>
    public static class ExplorerConfigurationHelper
    {
        /// <summary>
        /// Expands the given nodes, and the nodes below them, whose title the configuration names,
        /// and collapses the others among them.
        /// </summary>
        public static void ExpandAndPartlyUpdate(string configuration, IEnumerable<ReportContentVisibilityOption> items)
        {
            var expanded = new HashSet<string>((configuration ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            foreach (var item in items)
            {
                MyApply(item, expanded);
            }
        }

        private static void MyApply(ReportContentVisibilityOption item, HashSet<string> expanded)
        {
            item.IsExpanded = item.Title != null && expanded.Contains(item.Title);
            foreach (var child in item.Children)
            {
                MyApply(child, expanded);
            }
        }
    }
}
