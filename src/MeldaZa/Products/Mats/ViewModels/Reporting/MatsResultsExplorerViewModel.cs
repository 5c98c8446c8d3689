/*
 * Drives a results explorer that shows and exports report sections for a reporting model. Refresh
 * takes a new model, rebuilds the per-load-combination result nodes, sets up the element and joint
 * range control, and recomputes which sections are enabled. It then shows the default section
 * through Navigate. RefreshOption renders a section's table in two passes: a background pass on a
 * worker task, then a final pass queued on the UI thread. DoExport writes a chosen section to a
 * text, Excel or CSV file through MatsReportGenerator. The range control and the settings manager
 * feed changes back through event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Io;
using ReportContent;
using ReportFormatting;
using ReportHelpers;
using MeldaZa.CoreAssets;
using Logger = MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Paged;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tabular;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Utils;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    internal sealed class MatsResultsExplorerViewModel : ResultsExplorerViewModelBase
    {
        /// <summary>
        /// Kept apart from the base class's settings because export and the tabular generator need
        /// the Mats-specific manager type.
        /// </summary>
        private readonly IMatsReporterSettingsManager reporterSettings;
        private readonly IDialogService dialogService;
        /// <summary>
        /// The model most recently passed to Refresh; every render, export and dynamic-node build
        /// reads from it.
        /// </summary>
        private MatsReportingModel reportingModel;
        /// <summary>
        /// Cleared after the first ConfigureExplorer, so the saved or default expansion layout is
        /// applied only once per instance.
        /// </summary>
        private bool firstStart = true;
        /// <summary>
        /// Never read or written in the code shown here.
        /// </summary>
        private bool initiallyRefreshed;
        /// <summary>
        /// Cached copy of the setting, compared in SettingsManager_PropertyChanged so
        /// HideInactiveItems is announced only when its value actually flips.
        /// </summary>
        private bool hideInactiveItems;

        public MatsResultsExplorerViewModel(IFileSystemService fileSystemService, IReporterFeaturesDescriptor featuresDescriptor, IExceptionHandler exceptionHandler, IMatsReporterSettingsManager reporterSettings, IViewItemsFactory viewItemsFactory, IDialogService dialogService) 
            : base(featuresDescriptor, reporterSettings, fileSystemService, exceptionHandler)
        {
            this.reporterSettings = reporterSettings;
            this.dialogService = dialogService;

            // Any settings property change triggers the handler, which then filters on the one
            // value it cares about.
            SettingsManager.PropertyChanged += SettingsManager_PropertyChanged;
            hideInactiveItems = SettingsManager.ResultsExplorerHideInactiveItems;

            // Options must exist before ContentItems, because the content items are built from
            // these options.
            Options = new MatsDocumentContentOptions();
            ContentItems = new MatsResultsContentItems(Options);
            Items.AddRange(new[] { ContentItems.Input, ContentItems.Definitions, ContentItems.Assignments, ContentItems.AnalyticalModel, ContentItems.Results });

            // Builds the flat list of non-header nodes from the freshly added tree so it is ready
            // before any model arrives.
            ProcessNonHeaderOptions();
            // Starts every node checked, collapsed and enabled. Later,
            // RefreshDisabledEnabledStates narrows the enabled states to what the model supports.
            ApplyDefaults();

            ElementsAndJointsRangeViewModel = viewItemsFactory.CreateElementsAndJointsRangeViewModel();
            ElementsAndJointsRangeViewModel.RangeChanged += ElementsAndJointsRangeViewModel_RangeChanged;
            // Negative right margin pulls the control 3 units to the right, and there are 15 units
            // of space below it.
            ElementsAndJointsRangeViewModel.Margin = new System.Windows.Thickness(0, 0, -3, 15);
        }

        /// <summary>
        /// File name from the previous Refresh, used to tell a newly opened project from a refresh
        /// of the same one.
        /// </summary>
        private string lastFileName;

        public IElementsAndJointsRangeViewModel ElementsAndJointsRangeViewModel { get; }

        public override object BottomContent => ElementsAndJointsRangeViewModel.View;

        public MatsDocumentContentOptions Options { get; }
        internal MatsResultsContentItems ContentItems { get; }
        public override bool HideInactiveItems => hideInactiveItems;

        protected override ResultsContentOption DefaultOption => ContentItems.InputGeneralInformation;

        public bool IsRefreshing { get; private set; }

        /// <summary>
        /// The order of steps matters. reportingModel is set before HandleDynamicTables because
        /// NewOption reads the model's load combinations. The ranges are configured before enabled
        /// states and filters are applied, and the explorer layout is set before navigation.
        /// </summary>
        public void Refresh(MatsReportingModel model)
        {
            IsRefreshing = true;
            PrepareRefresh();

            // Example: refreshing file A twice gives false the second time, while switching from A
            // to B gives true. A null model or a missing GeneralInfo counts as a null name.
            var projectChanged = !string.Equals(lastFileName, model?.GeneralInfo?.FileName);
            lastFileName = model?.GeneralInfo?.FileName;

            reportingModel = model;
            HandleDynamicTables(model);

            // projectChanged is passed on as Configure's third argument.
            HandleRanges(model, projectChanged);

            RefreshDisabledEnabledStates(model);
            ApplyResultsFilter();

            ConfigureExplorer();

            InvalidateCommands();

            // Shows the default section; the end of its render clears IsRefreshing.
            Navigate(null);
        }

        /// <summary>
        /// Exactly one of the three report paths is set, so the generator writes only the requested
        /// format. Any other format throws before anything is generated.
        /// </summary>
        protected override void DoExport(ResultsContentOption option, ReportFileFormat format, string path)
        {
            var stgs = new ReportSettings{UseSimpleExcelSheetName = true};
            switch (format)
            {
                case ReportFileFormat.Text:
                    stgs.TxtReportPath = path;
                    break;
                case ReportFileFormat.Excel:
                    stgs.XlsReportPath = path;
                    break;
                case ReportFileFormat.Csv:
                    stgs.CsvReportPath = path;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            try
            {
                // The element and node limits apply only while the export runs. The finally block
                // turns them off again, even if Generate throws, so interactive rendering is not
                // affected.
                reportingModel.UseResultsElementAndNodeLimits = true;
                
                var exporter = new MatsReportGenerator(reporterSettings, FileSystemService);
                // The export uses the options attached to the chosen section, not the
                // explorer-wide Options.
                exporter.Generate(reportingModel, stgs, (MatsDocumentContentOptions)option.Options);
            }
            finally
            {
                reportingModel.UseResultsElementAndNodeLimits = false;
            }
        }

        /// <summary>
        /// Export is allowed only for a loaded model and a shown section that is enabled and is
        /// still part of the navigation index.
        /// </summary>
        protected override bool CanExecuteExportCommand(object obj)
        {
            return IsNavigationEnabled && reportingModel != null && ShownContentOption != null && ShownContentOption.IsEnabled &&
                   NavigationIndex.Contains(ShownContentOption);
        }

        /// <summary>
        /// Returns null when no model has been loaded yet.
        /// </summary>
        protected override string GetInputFileName() => reportingModel?.GeneralInfo.FileName;

        /// <summary>
        /// Two paths. A section with a renderer that is enabled gets its table generated and
        /// rendered asynchronously. Any other non-null section, such as a header, only becomes the
        /// shown section and gets its title from the document header tree.
        /// </summary>
        protected override void RefreshOption(ResultsContentOption contentOption, bool force = false)
        {
            // Renders that finish within 200 ms show no busy message.
            ShowBusyMessageAfter = TimeSpan.FromMilliseconds(200);
            if (contentOption?.Renderer != null && contentOption.IsEnabled)
            {
                var benchmark =
                    new Benchmark("RefreshResultsOption: " + contentOption.Name);

                ShownContentOption = contentOption;
                IsBusy = true;
                FilterResults(contentOption);
                var reportOptions = (MatsDocumentContentOptions) contentOption.Options;
                // The section's own options are enabled for the model as the explorer's are
                // (RefreshDisabledEnabledStates); the export writes them too.
                new DocumentContentOptionsHelper(reportOptions, reportingModel).ApplyOptions();
                var reportModelProvider = new DocumentContentBuilder(reportOptions, reportingModel);

                // A forced refresh is OR-ed in, so force=true can only turn the flag on, never
                // clear a pending refresh.
                contentOption.Renderer.RequiresRefresh = contentOption.Renderer.RequiresRefresh || force;
                contentOption.Renderer.GridRenderer.IsGridSortable = false;
                // The model's hash code is passed to Generate as its argument.
                contentOption.Renderer.Generate(reportingModel.GetHashCode());

                // The flag is read after Generate and captured, so both render passes and the
                // later restore use this same value.
                var requiredRefresh = contentOption.Renderer.RequiresRefresh;
                var generator = new MatsTelerikTabularReportGenerator(contentOption.Renderer.GridRenderer, reportModelProvider,
                    reporterSettings)
                {
                    CriticalItemsOptions = new CriticalItemsHighlightOptions{Highlight = false,
                        HighlightColor = System.Windows.Media.Colors.Transparent
                    }
                };
                SelectedRenderer = contentOption.Renderer;

                // Exceptions from the background work are logged inside the task, so the
                // continuation always runs and still clears the busy state.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        if (requiredRefresh) // pregenerate model if required
                            generator.GenerateReportModel();

                        benchmark.AddCheckpoint("PregenerateReportTable");
                        // Background mode on the worker thread; the Final render below runs on the
                        // UI thread.
                        contentOption.Renderer.GridRenderer.RenderMode = RenderMode.Background;
                        contentOption.Renderer.Render(generator);
                        benchmark.AddCheckpoint("Prerender");
                    }
                    catch (Exception e)
                    {
                        ExceptionHandler.Logger.Log(Logger.LoggingLevel.Error, e);
                    }
                }).ContinueWith(a =>
                {
                    // ContextIdle priority delays the final render until the dispatcher has
                    // finished higher-priority work such as layout and input.
                    LayoutHelper.BeginInvokeOnApplicationThread(() =>
                    {
                        try
                        {
                            // Rendered, titled and announced only while this option is still the
                            // shown one: another one chosen since may be filling its tables on a
                            // worker thread. The finally below still runs, as it always did.
                            if (ShownContentOption != contentOption)
                                return;

                            // Restores the flag captured before the background pass, so the final
                            // Render sees the same value.
                            contentOption.Renderer.RequiresRefresh = requiredRefresh;
                            contentOption.Renderer.GridRenderer.RenderMode = RenderMode.Final;
                            contentOption.Renderer.Render(generator);
                            TableTitle = contentOption.Renderer.Title;
                            benchmark.AddCheckpoint("Render");

                            // Asks the dialog service to invalidate the window that hosts the
                            // rendered view.
                            dialogService.InvalidateWindow(contentOption.Renderer?.View?.ParentOfType<System.Windows.Window>());

                            if (AutoAdjustColumnWidth)
                                contentOption.Renderer.AdjustColumnWidth(CurrentAvailableWidth);

                            RaisePropertyChanged(nameof(ShownContentOption));
                            // The change is raised now and once more on a later dispatcher pass.
                            LayoutHelper.BeginInvokeOnApplicationThread(() => { RaisePropertyChanged(nameof(ShownContentOption)); });
                            return;
                        }
                        catch (Exception e)
                        {
                            ExceptionHandler.Logger.Log(Logger.LoggingLevel.Error, e);
                        }
                        finally
                        {
                            // Runs even after the early return for a section that is no longer
                            // shown. This always ends the refresh and busy state.
                            IsRefreshing = false;
                            IsBusy = false;
                            // Asks the results manager to clear each table the generator loaded
                            // for this render. It is skipped per item if the model has no results
                            // or no manager.
                            generator.LoadedTables.ForEach(item => reportingModel.Results?.Manager?.ClearResults(item));
                            
                            ExceptionHandler.Logger.Log(Logger.LoggingLevel.Debug, () => benchmark.ToString());
                        }
                    }, System.Windows.Threading.DispatcherPriority.ContextIdle);

                    return Task.CompletedTask;
                });

                return;
            }

            if (contentOption != null)
            {
                try
                {
                    var reportOptions = (MatsDocumentContentOptions) contentOption.Options;
                    var modelProvider = new DocumentContentBuilder(reportOptions, reportingModel);
                    // Global headers must be generated before AllHeaders can be searched. The
                    // section is matched to its header by ordinal bookmark-name equality.
                    modelProvider.EnsureGlobalHeadersGenerated();
                    var firstNestedHeader = modelProvider.AllHeaders.FirstOrDefault(header => string.Equals(header.Option.BookmarkName, contentOption.DocumentOption.BookmarkName, StringComparison.Ordinal));

                    contentOption?.Renderer?.GridRenderer.ResetColumnsLayout();
                    ShownContentOption = contentOption;
                    SelectedRenderer = contentOption.Renderer;
                    FilterResults(contentOption);
                    // Uses the full header path when a matching header is found, otherwise the
                    // section's own name.
                    TableTitle = firstNestedHeader?.HeaderPath ?? contentOption.Name;
                }
                catch (Exception e)
                {
                    ExceptionHandler.Logger.Log(Logger.LoggingLevel.Error, e);
                }
            }
        }

        /// <summary>
        /// The limits are written to the model on every change, but dependent sections are told to
        /// update only when the range input is valid.
        /// </summary>
        private void ElementsAndJointsRangeViewModel_RangeChanged(object sender, EventArgs e)
        {
            FillDataLimits(reportingModel);
            if (ElementsAndJointsRangeViewModel.IsValid)
                OnNavigationOptionResultsDataLimitsChanged();
        }

        /// <summary>
        /// Keeps the range control's expansion in step with the tree's expand-all or collapse-all.
        /// </summary>
        protected override void ExpandCollapse(bool isExpended)
        {
            base.ExpandCollapse(isExpended);
            ElementsAndJointsRangeViewModel.IsExpanded = isExpended;
        }

        private void SettingsManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var hideItems = SettingsManager.ResultsExplorerHideInactiveItems;
            if (hideItems != hideInactiveItems)
            {
                hideInactiveItems = hideItems;
                RaisePropertyChanged(() => HideInactiveItems);
            }
        }

        /// <summary>Fills <see cref="MatsReportingModel.ResultsLimits" /> with current needed data</summary>
        private void FillDataLimits(MatsReportingModel model)
        {
            if (model == null)
                return;
            
            // The limits are taken from the range control's current state.
            model.ResultsLimits = ElementsAndJointsRangeViewModel.ToDataLimits();
        }

        private void HandleRanges(MatsReportingModel model, bool projectChanged)
        {
            // Without an analytical model the range control is configured for 0 elements and 0
            // joints.
            if (model.AnalyticalModel != null)
                ElementsAndJointsRangeViewModel.Configure(model.AnalyticalModel.NumberOfElements, model.AnalyticalModel.Joints.Count, projectChanged);
            else
                ElementsAndJointsRangeViewModel.Configure(0, 0, projectChanged);

            FillDataLimits(model);
        }

        /// <summary>
        /// Rebuilds the result nodes under ten explorer parents so there is one child per load
        /// combination in the current model. The option children are reset from the model first,
        /// then each parent is cleared, then refilled in child order.
        /// </summary>
        private void HandleDynamicTables(MatsReportingModel model)
        {
            var helper = new DocumentContentOptionsHelper(Options, model);
            helper.ResetLoadCombinationChildren();

            ContentItems.ResultsServiceSoilDispAndPressure.Children.Clear();
            ContentItems.ResultsServiceForceVector.Children.Clear();
            ContentItems.ResultsUltimateForceVector.Children.Clear();
            ContentItems.ResultsUltimateDisplacementVector.Children.Clear();
            ContentItems.ResultsServiceDisplacementVector.Children.Clear();
            ContentItems.ResultsServiceReactions.Children.Clear();
            ContentItems.ResultsServiceSumOfReactions.Children.Clear();
            ContentItems.ResultsUltimateReactions.Children.Clear();
            ContentItems.ResultsUltimateSumOfReactions.Children.Clear();
            ContentItems.ResultsUltimateElementNodalMoments.Children.Clear();

            // The item's position among its siblings is the index into the model's service or
            // ultimate load combination list. Example: the third child under a service parent
            // takes its label from ServiceLoadCombinationDefinitions[2].
            Options.ResultsServiceForceVector.Children.ForEachItem(
                (item, index) =>
                {
                    NewOption(item, CombinationType.Service, index, ContentItems.ResultsServiceForceVector);
                });
            Options.ResultsServiceDisplacementVector.Children.ForEachItem(
                (item, index) =>
                {
                    NewOption(item, CombinationType.Service, index, ContentItems.ResultsServiceDisplacementVector);
                });
            Options.ResultsServiceSoilDispAndPressure.Children.ForEachItem(
                (item, index) => { NewOption(item, CombinationType.Service, index, ContentItems.ResultsServiceSoilDispAndPressure); });
            Options.ResultsServiceReactions.Children.ForEachItem(
                (item, index) => { NewOption(item, CombinationType.Service, index, ContentItems.ResultsServiceReactions); });
            Options.ResultsServiceSumOfReactions.Children.ForEachItem(
                (item, index) => { NewOption(item, CombinationType.Service, index, ContentItems.ResultsServiceSumOfReactions); });

            Options.ResultsUltimateDisplacementVector.Children.ForEachItem(
                (item, index) => { NewOption(item, CombinationType.Ultimate, index, ContentItems.ResultsUltimateDisplacementVector); });
            Options.ResultsUltimateForceVector.Children.ForEachItem(
                (item, index) =>
                {
                    NewOption(item, CombinationType.Ultimate, index, ContentItems.ResultsUltimateForceVector);
                });
            Options.ResultsUltimateElementNodalMoments.Children.ForEachItem(
                (item, index) => { NewOption(item, CombinationType.Ultimate, index, ContentItems.ResultsUltimateElementNodalMoments); });
            Options.ResultsUltimateReactions.Children.ForEachItem(
                (item, index) => { NewOption(item, CombinationType.Ultimate, index, ContentItems.ResultsUltimateReactions); });
            Options.ResultsUltimateSumOfReactions.Children.ForEachItem(
                (item, index) => { NewOption(item, CombinationType.Ultimate, index, ContentItems.ResultsUltimateSumOfReactions); });

            // The tree has changed, so the flat list of non-header nodes must be rebuilt.
            ProcessNonHeaderOptions();
        }

        private void ProcessNonHeaderOptions()
        {
            // Notifications are suspended while the list is cleared and refilled, so bound views
            // update once at ResumeNotifications rather than once per change.
            NonHeaderOptions.SuspendNotifications();
            NonHeaderOptions.Clear();
            // Walks the whole tree recursively from the top-level Items. Only children of type
            // ResultsContentOption are descended into.
            TreeHelper.ForEach(Items, node => node.Children.OfType<ResultsContentOption>(), node =>
            {
                if (!node.IsHeader)
                    NonHeaderOptions.Add(node);
            });

            NonHeaderOptions.ResumeNotifications();
            RaisePropertyChanged(nameof(SelectedRenderer));
        }

        /// <summary>
        /// Resets each top-level group and expands it. The three results subgroups are expanded as
        /// well, so on first show the tree is open down to the results subgroups.
        /// </summary>
        private void LoadDefaultExplorerConfiguration()
        {
            ContentItems.Input.ResetToDefaults();
            ContentItems.Input.IsExpanded = true;

            ContentItems.Definitions.ResetToDefaults();
            ContentItems.Definitions.IsExpanded = true;

            ContentItems.Assignments.ResetToDefaults();
            ContentItems.Assignments.IsExpanded = true;

            ContentItems.AnalyticalModel.ResetToDefaults();
            ContentItems.AnalyticalModel.IsExpanded = true;

            ContentItems.Results.ResetToDefaults();
            ContentItems.Results.IsExpanded = true;
            ContentItems.ResultsEnvelope.IsExpanded = true;
            ContentItems.ResultsService.IsExpanded = true;
            ContentItems.ResultsUltimate.IsExpanded = true;
        }

        private void ConfigureExplorer()
        {
            // A saved layout is used only when the setting asks for it. Later refreshes leave the
            // user's expansion state as it is.
            if (firstStart)
            {
                if (SettingsManager.KeepResultsExplorerConfiguration)
                    LoadLastExplorerConfiguration();
                else
                    LoadDefaultExplorerConfiguration();

                firstStart = false;
            }
        }

        private void RefreshDisabledEnabledStates(MatsReportingModel model)
        {
            // Navigation is switched on whenever a model has been refreshed in.
            IsNavigationEnabled = true;

            var helper = new DocumentContentOptionsHelper(Options, model);
            // The explorer-wide options are applied against the model first, then each node
            // recomputes its own enabled state from them.
            helper.ApplyOptions();

            ForEachOption(item => item.UpdateEnabledStateRecursively());
        }

        /// <summary>
        /// Two passes over the options: the first checks them all, and the second collapses and
        /// enables each one.
        /// </summary>
        private void ApplyDefaults()
        {
            ForEachOption(item =>
            {
                item.IsChecked = true;
            });

            ForEachOption(item =>
            {
                item.IsExpanded = false;
                item.IsEnabled = true;
            });
        }

        /// <summary>
        /// Builds one result node for a load combination and gives it its own options object, reset
        /// for the model's combinations and bound to the option's subtree. Its header is the
        /// combination label, truncated. Requires reportingModel to be set, and index must be
        /// within the chosen combination list.
        /// </summary>
        private void NewOption(Option option, CombinationType comboType, int index, ResultsContentOption parent = null, bool isHeader = false)
        {
            var combinations = comboType == CombinationType.Service
                ? reportingModel.Input.ServiceLoadCombinationDefinitions
                : reportingModel.Input.UltimateLoadCombinationDefinitions;
            var header = LabelExtensions.TruncatedText(combinations[index].Label);
            var contentOption = new ResultsContentOption(option, new MatsTextDeformatter(), header, parent, isHeader);
            
            var reportOptions = new MatsDocumentContentOptions();
            var helper = new DocumentContentOptionsHelper(reportOptions, reportingModel);
            helper.ResetLoadCombinationChildren();
            
            ReportOptionsHelper.BindSubTree(reportOptions, option);
            contentOption.Options = reportOptions;
        }
    }
}
