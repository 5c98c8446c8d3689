using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation
{
    /// <summary>
    /// A node of the report explorer tree over a report option. Checking it selects the option and
    /// its children; a parent shows null while its children differ. Linked options (the same
    /// combination in other groups) follow its check.
    /// </summary>
    public sealed class ReportContentVisibilityOption : NotifyPropertyChangedObjectBase
    {
        private bool isExpanded;

        public ReportContentVisibilityOption(Option documentOption, string title, ReportContentVisibilityOption parent, bool isHeader = false)
        {
            IsHeader = isHeader;
            DocumentOption = documentOption;
            Title = title;
            Parent = parent;
            parent?.Children.Add(this);
        }

        public Option DocumentOption { get; }

        /// <summary>A group heading of the tree.</summary>
        public bool IsHeader { get; }

        public string Title { get; }

        public ReportContentVisibilityOption Parent { get; }

        /// <summary>Observable, as the explorer's tree shows them while they are made again on each refresh.</summary>
        public ObservableCollection<ReportContentVisibilityOption> Children { get; } = new ObservableCollection<ReportContentVisibilityOption>();

        public List<ReportContentVisibilityOption> LinkedOptions { get; } = new List<ReportContentVisibilityOption>();

        public bool PropagateIsCheckedToLinkedOptions { get; set; } = true;

        public bool IsLinkedOptionsParent { get; set; }

        private bool isEnabledWithoutOption = true;

        /// <summary>Whether the node can be chosen; a node over an option follows the option.</summary>
        public bool IsEnabled
        {
            get => DocumentOption?.IsEnabled ?? isEnabledWithoutOption;
            set
            {
                if (DocumentOption != null)
                {
                    DocumentOption.IsEnabled = value;
                }
                else
                {
                    isEnabledWithoutOption = value;
                }

                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    RaisePropertyChanged(nameof(IsExpanded));
                }
            }
        }

        /// <summary>The option's selection; for a group, null while its enabled children differ.</summary>
        public bool? IsChecked
        {
            get
            {
                var states = Children.Where(c => c.IsEnabled).Select(c => c.IsChecked).Distinct().ToList();
                if (states.Count == 0)
                {
                    return DocumentOption?.IsSelected ?? false;
                }

                return states.Count == 1 ? states[0] : null;
            }
            set
            {
                var selected = value ?? false;
                if (DocumentOption != null)
                {
                    DocumentOption.IsSelected = selected;
                }

                foreach (var child in Children)
                {
                    child.IsChecked = selected;
                }

                if (PropagateIsCheckedToLinkedOptions)
                {
                    foreach (var linked in LinkedOptions.Where(l => l.IsChecked != selected))
                    {
                        linked.IsChecked = selected;
                    }
                }

                RaisePropertyChanged(nameof(IsChecked));
                Parent?.RaisePropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>Sets the check without passing it to linked options.</summary>
        public void OnIsChecked(bool isChecked)
        {
            var propagate = PropagateIsCheckedToLinkedOptions;
            PropagateIsCheckedToLinkedOptions = false;
            IsChecked = isChecked;
            PropagateIsCheckedToLinkedOptions = propagate;
        }

        /// <summary>
        /// Sets the node's check and expansion without passing the check to linked options, and
        /// the same for the nodes below it when <paramref name="includeChildren"/> is set.
        /// </summary>
        public void RefreshEnabled(bool isChecked, bool isExpanded, bool includeChildren)
        {
            OnIsChecked(isChecked);
            IsExpanded = isExpanded;
            if (includeChildren)
            {
                foreach (var child in Children)
                {
                    child.RefreshEnabled(isChecked, isExpanded, true);
                }
            }
        }

        /// <summary>Tells the view that the enabled state of this node and its children may have changed.</summary>
        public void RefreshEnabled()
        {
            foreach (var child in Children)
            {
                child.RefreshEnabled();
            }

            RaisePropertyChanged(nameof(IsEnabled));
            RaisePropertyChanged(nameof(IsChecked));
        }
    }
}
