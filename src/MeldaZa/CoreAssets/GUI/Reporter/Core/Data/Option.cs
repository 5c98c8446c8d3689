using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Data
{
    /// <summary>
    /// One selectable section of a report, in a tree: the user selects it, the model enables it when
    /// there is something to show. A new option is selected; it is written only when also enabled.
    /// </summary>
    public class Option
    {
        public Option(string bookmarkName = null)
            : this(null, bookmarkName)
        {
        }

        public Option(Option parent, string bookmarkName = null)
        {
            Parent = parent;
            BookmarkName = bookmarkName;
            parent?.Children.Add(this);
        }

        public Option Parent { get; }

        public List<Option> Children { get; } = new List<Option>();

        public string BookmarkName { get; }

        public bool IsEnabled { get; set; }

        /// <summary>Set by the user's choice in the report explorer.</summary>
        public bool IsSelected { get; set; } = true;

        /// <summary>The user's choice, as the report explorer reads and restores it.</summary>
        public bool? Value
        {
            get => IsSelected;
            set => IsSelected = value ?? true;
        }

        /// <summary>Writes the section's extra (verbose) data, as the test-tag reports do.</summary>
        public bool IsVerbose { get; private set; }

        /// <summary>Enabled and selected.</summary>
        public bool IsChecked() => IsEnabled && IsSelected;

        /// <summary>Checked, and for a group also at least one child included.</summary>
        public bool IsIncluded() => IsChecked() && (Children.Count == 0 || Children.Any(c => c.IsIncluded()));

        public bool IsOnForExcel() => IsChecked();

        /// <summary>The contents list is filled from fields, which must be updated once the document is built.</summary>
        public bool RequiresRelatedFieldsUpdate() => IsChecked();

        /// <summary>Enables or disables this option and all below it.</summary>
        public void SetEnabled(bool enabled)
        {
            foreach (var o in SelfAndDescendants())
            {
                o.IsEnabled = enabled;
            }
        }

        /// <summary>Enables a group when one of its children is enabled.</summary>
        public void EnableHasChildren() => IsEnabled = Children.Any(c => c.IsEnabled);

        public void SetVerboseMode(bool verbose)
        {
            foreach (var o in SelfAndDescendants())
            {
                o.IsVerbose = verbose;
            }
        }

        public IEnumerable<Option> SelfAndDescendants() => new[] { this }.Concat(Children.SelectMany(c => c.SelfAndDescendants()));
    }

    /// <summary>The option tree of a report, reached through the public Option properties of the derived class.</summary>
    public abstract class DocumentContentOptionsCore
    {
        public abstract Option GetContentsOption();

        public abstract Option GetCoverOption();

        public abstract bool IsFrontMatterOption(Option option);

        private IEnumerable<Option> Roots => GetType().GetProperties().Where(p => p.PropertyType == typeof(Option) && p.GetIndexParameters().Length == 0)
                                                      .Select(p => (Option)p.GetValue(this, null)).Where(o => o != null && o.Parent == null);

        /// <summary>Every option of the tree, parents before their children.</summary>
        public IList<Option> GetAllOptions() => Roots.SelectMany(r => r.SelfAndDescendants()).Distinct().ToList();

        /// <summary>The options that make headings of the contents: all but the front matter.</summary>
        public IList<Option> GetTableOfContents() => GetAllOptions().Where(o => !IsFrontMatterOption(o)).ToList();

        /// <summary>True when any section beyond the cover and contents is included.</summary>
        public bool HasContent() => GetTableOfContents().Any(o => o.IsIncluded());

        /// <summary>Outline entries of the front matter may be matched by title.</summary>
        public bool IsSafeOutlinesEntries(Option option) => IsFrontMatterOption(option);

        public string ResolveOption(Option option) => option?.BookmarkName;
    }
}
