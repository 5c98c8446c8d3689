using System;
using System.Collections.Generic;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels
{
    /// <summary>
    /// The report explorer: the tree of report sections the user checks. A change of a node's
    /// check raises SelectionChanged, unless events are suspended while the tree is rebuilt.
    /// </summary>
    public abstract class ReportExplorerViewModelBase : NotifyPropertyChangedObjectBase
    {
        private bool isNavigationEnabled;
        private int suspended;

        protected ReportExplorerViewModelBase(IReporterFeaturesDescriptor featuresDescriptor, IExceptionHandler exceptionHandler, IReportingState reportingState, IMatsReporterSettingsManager reporterSettings)
        {
            FeaturesDescriptor = featuresDescriptor;
            ExceptionHandler = exceptionHandler;
            ReportingState = reportingState;
            ReporterSettings = reporterSettings;
        }

        public event EventHandler<EventArgs> SelectionChanged;

        protected IReporterFeaturesDescriptor FeaturesDescriptor { get; }

        protected IExceptionHandler ExceptionHandler { get; }

        protected IReportingState ReportingState { get; }

        protected IMatsReporterSettingsManager ReporterSettings { get; }

        /// <summary>The root nodes of the tree.</summary>
        public List<ReportContentVisibilityOption> Items { get; } = new List<ReportContentVisibilityOption>();

        public virtual object BottomContent => null;

        public virtual bool HideInactiveItems => false;

        public virtual bool SplitLongTables { get; set; }

        public bool IsNavigationEnabled
        {
            get => isNavigationEnabled;
            set
            {
                if (isNavigationEnabled != value)
                {
                    isNavigationEnabled = value;
                    RaisePropertyChanged(nameof(IsNavigationEnabled));
                }
            }
        }

        /// <summary>True while a saved explorer configuration is being applied.</summary>
        public bool IsLoadingExplorerConfiguration { get; protected set; }

        /// <summary>False while events are suspended.</summary>
        public bool IsRaisingEvents => suspended == 0;

        /// <summary>Runs <paramref name="action"/> for every node, parents before children.</summary>
        public void ForEachItem(Action<ReportContentVisibilityOption> action)
        {
            foreach (var node in Items.SelectMany(Flatten).ToList())
            {
                action(node);
            }
        }

        private static IEnumerable<ReportContentVisibilityOption> Flatten(ReportContentVisibilityOption node) => new[] { node }.Concat(node.Children.SelectMany(Flatten));

        protected virtual void ExpandCollapse(bool isExpanded) => ForEachItem(item => item.IsExpanded = isExpanded);

        protected virtual void OnSelectionChanged()
        {
            if (IsRaisingEvents)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Listens to the check state of every node.</summary>
        protected void SubscribeEvents() => ForEachItem(item => item.PropertyChanged += Item_PropertyChanged);

        protected void UnsubscribeEvents() => ForEachItem(item => item.PropertyChanged -= Item_PropertyChanged);

        /// <summary>Runs <paramref name="action"/> without raising SelectionChanged.</summary>
        protected void SuspendBooleanEvents(Action action)
        {
            suspended++;
            try
            {
                action();
            }
            finally
            {
                suspended--;
            }
        }

        /// <summary>Expands the groups that have a checked child and collapses the others.</summary>
        protected void ExpandPartlyIterateConfiguration() => ForEachItem(item => item.IsExpanded = item.Children.Any(c => c.IsChecked != false));

        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ReportContentVisibilityOption.IsChecked))
            {
                OnSelectionChanged();
            }
        }
    }
}
