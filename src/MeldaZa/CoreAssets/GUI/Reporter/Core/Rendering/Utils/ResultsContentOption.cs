using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular.TelerikGrid;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Utils
{
    /// <summary>Whether the grid is drawn for a quick preview or for the final view.</summary>
    public enum RenderMode
    {
        Background,
        Final
    }

    /// <summary>How critical values are marked in the results grid.</summary>
    public sealed class CriticalItemsHighlightOptions
    {
        public bool Highlight { get; set; }

        public System.Windows.Media.Color HighlightColor { get; set; }
    }

    /// <summary>
    /// Shows one section of the results explorer as grid tables; the tables are made again only
    /// when the model changed or a refresh is asked for.
    /// </summary>
    public sealed class TabularRenderer
    {
        private int modelHash;

        public TabularRenderer(string title)
        {
            Title = title;
        }

        public TelerikGridRenderer GridRenderer { get; } = new TelerikGridRenderer();

        public bool RequiresRefresh { get; set; } = true;

        public string Title { get; private set; }

        /// <summary>The grid control showing the tables, set by the view.</summary>
        public FrameworkElement View { get; set; }

        /// <summary>Marks the tables out of date when the model is another one.</summary>
        public void Generate(int model)
        {
            if (model != modelHash)
            {
                modelHash = model;
                RequiresRefresh = true;
            }
        }

        public void Render(TelerikGridReportGenerator generator)
        {
            if (RequiresRefresh || GridRenderer.Tables.Count == 0)
            {
                generator.Generate();
                RequiresRefresh = false;
            }

            Title = GridRenderer.Tables.FirstOrDefault()?.Title ?? Title;
        }

        /// <summary>Shares <paramref name="availableWidth"/> among the grid's columns.</summary>
        public void AdjustColumnWidth(double availableWidth)
        {
            GridRenderer.ColumnWidth = GridRenderer.Tables.Count == 0 ? 0 : availableWidth / System.Math.Max(1, GridRenderer.Tables.Max(t => t.ColumnCount));
        }
    }

    /// <summary>A node of the results explorer: a report option shown as grid tables.</summary>
    public sealed class ResultsContentOption : NotifyPropertyChangedObjectBase
    {
        private bool isExpanded;
        private bool isEnabled = true;

        public ResultsContentOption(Option documentOption, ITextDeformatter deformatter, string name, ResultsContentOption parent, bool isHeader)
        {
            DocumentOption = documentOption;
            Deformatter = deformatter;
            Name = deformatter == null || name == null ? name : deformatter.DeformatText(name);
            IsHeader = isHeader;
            Parent = parent;
            parent?.Children.Add(this);
            Renderer = isHeader ? null : new TabularRenderer(Name);
        }

        public Option DocumentOption { get; }

        public ITextDeformatter Deformatter { get; }

        public string Name { get; }

        public bool IsHeader { get; }

        public ResultsContentOption Parent { get; }

        public ObservableCollection<ResultsContentOption> Children { get; } = new ObservableCollection<ResultsContentOption>();

        /// <summary>The options the section's tables are generated with.</summary>
        public DocumentContentOptionsCore Options { get; set; }

        public TabularRenderer Renderer { get; }

        public bool IsChecked
        {
            get => DocumentOption?.IsSelected ?? false;
            set
            {
                if (DocumentOption != null && DocumentOption.IsSelected != value)
                {
                    DocumentOption.IsSelected = value;
                    RaisePropertyChanged(nameof(IsChecked));
                }
            }
        }

        /// <summary>Checks this node and all below it and collapses them.</summary>
        public void ResetToDefaults()
        {
            IsChecked = true;
            IsExpanded = false;
            foreach (var child in Children)
            {
                child.ResetToDefaults();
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

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    RaisePropertyChanged(nameof(IsEnabled));
                }
            }
        }

        /// <summary>Takes the enabled state from the option; a header is enabled when one of its children is.</summary>
        public void UpdateEnabledStateRecursively()
        {
            foreach (var child in Children)
            {
                child.UpdateEnabledStateRecursively();
            }

            IsEnabled = IsHeader && Children.Count > 0 ? Children.Any(c => c.IsEnabled) : DocumentOption == null || DocumentOption.IsEnabled;
        }
    }

    /// <summary>Makes report options show only a chosen section of another option tree.</summary>
    public static class ReportOptionsHelper
    {
        /// <summary>Selects in <paramref name="options"/> the option with the bookmark of <paramref name="option"/>, its parents and all below it; unselects the rest.</summary>
        public static void BindSubTree(DocumentContentOptionsCore options, Option option)
        {
            var all = options.GetAllOptions();
            var target = all.FirstOrDefault(o => o.BookmarkName != null && o.BookmarkName == option?.BookmarkName);
            foreach (var o in all)
            {
                o.IsSelected = false;
            }

            if (target == null)
            {
                return;
            }

            foreach (var o in target.SelfAndDescendants())
            {
                o.IsSelected = true;
            }

            for (var p = target.Parent; p != null; p = p.Parent)
            {
                p.IsSelected = true;
            }
        }

        public static void SetConfiguredOptions(DocumentContentOptionsCore options, Option option) => BindSubTree(options, option);
    }
}
