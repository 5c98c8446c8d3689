/*
 * Builds a report explorer tree, keeps it in step with a reporting model, and switches output file
 * formats on or off by estimated report size. Refresh is the main entry: it stores the model, sets
 * up the element and joint range, rebuilds screenshot and per-load-combination result entries,
 * refreshes enabled and table-of-contents states, restores or resets the explorer layout, and
 * re-checks size limits. Handlers on the document options, reporter settings, Results item and
 * range view model feed later changes back into these same steps. currentModel stays null until
 * the first Refresh, and the size check and screenshot entry stay inactive until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Io;
using Limits;
using ReporterState;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Framework.Core;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Navigation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Utils;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using TextUtilities;

namespace MeldaZa.Products.Mats.ViewModels.Reporting;

/// <summary>
/// Items are added once in the constructor; later refreshes only rebuild children of the screenshot
/// and result entries.
/// </summary>
public sealed class MatsReportExplorerViewModel : ReportExplorerViewModelBase
{
    private readonly IMatsReportingApplicationContext applicationContext;
    private readonly IMatsReporterSettingsManager reporterSettings;
    /// <summary>
    /// Stays true until the first RefreshExplorerConfiguration, which uses it to choose between the
    /// saved configuration and the startup defaults.
    /// </summary>
    private bool firstStart = true;
    /// <summary>
    /// Cached copy of the setting, so HideInactiveItems change notification is raised only when the
    /// value really changes.
    /// </summary>
    private bool hideInactiveItems;
    private MatsReportingModel currentModel;
    /// <summary>
    /// File name of the last refreshed model, compared on each Refresh to tell the range view model
    /// whether the project changed.
    /// </summary>
    private string lastFileName;
    /// <summary>
    /// Holds the throttled selection subscription created by SubscribeLeftPanel.
    /// </summary>
    private IDisposable observable;

    internal MatsReportExplorerViewModel(IReporterFeaturesDescriptor featuresDescriptor,
                                         IExceptionHandler exceptionHandler,
                                         IMatsReportingApplicationContext applicationContext,
                                         IMatsReporterSettingsManager reporterSettings,
                                         Misc.IViewItemsFactory viewItemsFactory)
        : base(featuresDescriptor, exceptionHandler, applicationContext, reporterSettings)
    {
        this.applicationContext = applicationContext;
        this.reporterSettings = reporterSettings;

        // ContentItems must exist before CreateItems and ApplyDefaults, which both read its
        // entries.
        ContentItems = new(Options);

        // Top-level items go in first, so ApplyDefaults(true) can reset every item to collapsed
        // and enabled before the startup expansion is set.
        CreateItems();
        ApplyDefaults(true);

        this.applicationContext.Options.PropertyChanged += Options_PropertyChanged;
        this.reporterSettings.PropertyChanged += ReporterSettings_PropertyChanged;
        // Read once here; ReporterSettings_PropertyChanged keeps it current afterwards.
        hideInactiveItems = this.reporterSettings.ReporterExplorerHideInactiveItems;
        // The reports are generated from these options, so they split long tables as the setting says.
        SplitLongTables = this.reporterSettings.ReporterSplitLongTables;

        // Range edits are routed to OnSelectionChanged, so the model's data limits follow the
        // range panel.
        ElementsAndJointsRangeViewModel = viewItemsFactory.CreateElementsAndJointsRangeViewModel();
        ElementsAndJointsRangeViewModel.Margin = new(-3, 0, 0, 15);
        ElementsAndJointsRangeViewModel.RangeChanged += ElementsAndJointsRangeViewModel_RangeChanged;

        // Any Results property change re-runs the size check, because result selections change the
        // estimated page and row counts.
        ContentItems.Results.PropertyChanged += Results_PropertyChanged;
    }

    public IElementsAndJointsRangeViewModel ElementsAndJointsRangeViewModel { get; }
    /// <summary>
    /// The range panel is shown below the explorer tree.
    /// </summary>
    public override object BottomContent => ElementsAndJointsRangeViewModel.View;
    public MatsDocumentContentOptions Options => applicationContext.DocumentOptions;
    internal MatsReporterContentItems ContentItems { get; }
    public override bool HideInactiveItems => hideInactiveItems;

    /// <summary>
    /// Backed by the document options rather than a field, so the value the reports use and the
    /// value shown are the same.
    /// </summary>
    public override bool SplitLongTables
    {
        get => Options.SplitLongTables;
        set
            => Options.SplitLongTables = value;
    }

    /// <summary>
    /// EnableDisableReportTypes calls this once a model is loaded, so it must be assigned before
    /// the first Refresh or throttled selection change.
    /// </summary>
    public Func<PrintOptions> PrintOptionsFactory { get; internal set; }

    /// <summary>
    /// Must be called for selection changes in the tree to re-check format limits; Refresh and
    /// Results changes run the check directly.
    /// </summary>
    internal void SubscribeLeftPanel()
    {
        // Selection changes are throttled to 500 ms so rapid clicks trigger one size estimate
        // instead of one per change. Throttle delivers on a timer thread, so the callback is
        // marshalled to the UI thread. The subscription is held in a field so it can be disposed.
        observable = Observable.FromEventPattern<EventHandler<EventArgs>, EventArgs>(h => SelectionChanged += h, h => SelectionChanged -= h)
                               .Throttle(TimeSpan.FromMilliseconds(500))
                               .Subscribe(_ => Application.Current.Dispatcher.Invoke(() => EnableDisableReportTypes()));
    }

    /// <summary>
    /// Options are applied from the model first, then every item recomputes its enabled state from
    /// them; solver messages are disabled last so no earlier refresh re-enables them.
    /// </summary>
    public void RefreshEnabledStates(MatsReportingModel model)
    {
        new DocumentContentOptionsHelper(Options, model).ApplyOptions();

        ForEachItem(item => item.RefreshEnabled());

        ContentItems.AnalyticalModel.RefreshEnabled();

        SetReporterSpecificEnabledStates();
    }

    public void Refresh(MatsReportingModel model)
    {
        // string.Equals accepts nulls: the first Refresh of a named file gives true (null versus a
        // name), while two models without names give false.
        bool fileNameChanged = !string.Equals(lastFileName, model?.GeneralInfo?.FileName);

        lastFileName = model?.GeneralInfo?.FileName;

        IsNavigationEnabled = true;

        // Must be set before HandleDynamicTables, because Create reads the load combination labels
        // from currentModel.
        currentModel = model;

        // Ranges go first so the model's ReporterLimits are filled before any size estimate reads
        // them.
        HandleRanges(model, fileNameChanged);
        HandleScreenshoots(model);
        // Dynamic result children are rebuilt before RefreshEnabledStates so the new children get
        // their enabled states too.
        HandleDynamicTables(model);
        RefreshEnabledStates(model);
        // Runs after HandleScreenshoots, since the screenshot entry is enabled only when it has
        // children.
        MyUpdateTocState();

        RefreshExplorerConfiguration(model);
        // The format limits are checked after the explorer configuration is restored, because that
        // restore can change which content is selected.
        EnableDisableReportTypes();

        ContentItems.AnalyticalModel.RefreshEnabled(); // depends on UI selection, so must be refreshed at the end
    }

    /// <summary>
    /// The range panel follows the tree's expand or collapse.
    /// </summary>
    protected override void ExpandCollapse(bool isExpended)
    {
        base.ExpandCollapse(isExpended);
        ElementsAndJointsRangeViewModel.IsExpanded = isExpended;
    }

    protected override void OnSelectionChanged()
    {
        // Limits are refilled from the range panel before the base notification, so whatever it
        // triggers sees limits that match the current range.
        FillDataLimits(currentModel);

        base.OnSelectionChanged();
    }

    private void Results_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        EnableDisableReportTypes();
    }

    /// <summary>
    /// A range edit counts as a selection change, so the data limits are refilled and the selection
    /// notification is raised.
    /// </summary>
    private void ElementsAndJointsRangeViewModel_RangeChanged(object sender, EventArgs e)
    {
        OnSelectionChanged();
    }

    private void ReporterSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Copied on every settings change, whatever property changed.
        SplitLongTables = reporterSettings.ReporterSplitLongTables;
        var newValue = reporterSettings.ReporterExplorerHideInactiveItems;

        if (newValue != hideInactiveItems)
        {
            hideInactiveItems = newValue;
            RaisePropertyChanged(() => HideInactiveItems);
        }
    }

    private void Options_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Any document option change, such as the selected file format, recomputes which
        // table-of-contents entries are enabled.
        MyUpdateTocState();
    }

    /// <summary>
    /// Does nothing while an explorer configuration is loading, while events are suppressed, or
    /// before a model is loaded. Example: with a page limit of 500 and an estimate of 620, Word and
    /// PDF are disabled and a selected PDF falls back to Text.
    /// </summary>
    private void EnableDisableReportTypes()
    {
        if (!IsLoadingExplorerConfiguration && IsRaisingEvents)
        {
            if (currentModel != null)
            {
                // The CSV buffer size comes from the current print layout and feeds the metrics
                // that estimate the report size.
                PrintLayoutCalculator.Calculate(PrintOptionsFactory(), out int csvBufferSize, out double docWidth, out double docHeight);
                var counter = new MatsModelMetrics(currentModel, Options, csvBufferSize, reporterSettings.ReporterSplitLongTables);
                int currentPdfDocPages = counter.EstimatePageCount(ReportFileFormat.Pdf);
                int currentExcelDocRows = counter.CountRows();

                // Limits are inclusive: an estimate equal to the maximum keeps the format enabled.
                bool isPdfPagesCount = currentPdfDocPages <= reporterSettings.ReporterMaxNumberOfWordAndPdfPages;
                bool isExcelRowCount = currentExcelDocRows <= reporterSettings.ReporterMaxNumberOfExcelRows;

                // Word uses the PDF page estimate, so both formats are switched together.
                applicationContext.Options.IsWordFormatEnabled = isPdfPagesCount;
                applicationContext.Options.IsPdfFormatEnabled = isPdfPagesCount;
                applicationContext.Options.IsExcelFormatEnabled = isExcelRowCount;

                // If the selected format has just been disabled, the selection falls back to a
                // format without a size limit: Word, RTF or PDF to Text, Excel to CSV.
                if (!isPdfPagesCount && (applicationContext.Options.SelectedFileFormat.IsWordOrRtfFormat() || applicationContext.Options.SelectedFileFormat.IsPdfFormat()))
                {
                    applicationContext.Options.SelectedFileFormat = ReportFileFormat.Text;
                }

                if (!isExcelRowCount && applicationContext.Options.SelectedFileFormat.IsExcelFormat())
                {
                    applicationContext.Options.SelectedFileFormat = ReportFileFormat.Csv;
                }

                DevelopmentHelper.ExecutesOnDeveloperMachine();
            }
        }
    }

    /// <summary>
    /// On the first call, either the saved configuration is applied or the defaults are applied
    /// without resetting every item. Later calls always apply the saved configuration, then expand
    /// and update it against the service and ultimate result children.
    /// </summary>
    private void RefreshExplorerConfiguration(MatsReportingModel model)
    {
        if (firstStart)
        {
            if (reporterSettings.KeepReporterExplorerConfiguration)
            {
                ExpandPartlyIterateConfiguration();
            }
            else
            {
                ApplyDefaults(expand: false);
            }
        }
        else
        {
            ExpandPartlyIterateConfiguration();

            // Union joins both child lists and drops any child that appears in both.
            var listOfInputScreenshoots = ContentItems.ResultsService.Children.Union(ContentItems.ResultsUltimate.Children);

            ExplorerConfigurationHelper.ExpandAndPartlyUpdate(reporterSettings.ReporterExplorerConfiguration, listOfInputScreenshoots);
        }

        firstStart = false;
        // Records the file name so the next Refresh compares against this model.
        lastFileName = model.GeneralInfo.FileName;
    }

    /// <summary>
    /// A model without an analytical model configures the range for zero elements and zero joints;
    /// the project-changed flag is passed either way.
    /// </summary>
    private void HandleRanges(MatsReportingModel model, bool projectChanged)
    {
        if (model.AnalyticalModel != null)
        {
            ElementsAndJointsRangeViewModel.Configure(model.AnalyticalModel.NumberOfElements, model.AnalyticalModel.Joints.Count, projectChanged);
        }
        else
        {
            ElementsAndJointsRangeViewModel.Configure(0, 0, projectChanged);
        }

        FillDataLimits(model);
    }

    private void FillDataLimits(MatsReportingModel model)
    {
        // Selection changes can arrive before the first Refresh, when there is no model to fill.
        if (model == null)
        {
            return;
        }

        // Example: if the range panel holds invalid input, the report uses elements 1 to 100 and
        // nodes 1 to 100.
        model.ReporterLimits = new LimitRange { ElementFrom = 1, ElementTo = 100, NodesFrom = 1, NodesTo = 100 }; // if invalid that'll be used for printing

        if (ElementsAndJointsRangeViewModel.IsValid)
        {
            model.ReporterLimits = ElementsAndJointsRangeViewModel.ToDataLimits();
        }
    }

    /// <summary>
    /// Event handlers are detached and boolean events suspended during the rebuild, so creating and
    /// unchecking children does not trigger handlers or size checks halfway through.
    /// </summary>
    private void HandleDynamicTables(MatsReportingModel model)
    {
        UnsubscribeEvents();

        SuspendBooleanEvents(() =>
        {
            var optionsHelper = new DocumentContentOptionsHelper(Options, model);
            // Resets the load combination children of the options before they are read below.
            optionsHelper.ResetLoadCombinationChildren();

            // The ten result categories whose children are one entry per load combination.
            var resultOptions = new List<ReportContentVisibilityOption>
                {
                    ContentItems.ResultsServiceSoilDispAndPressure, ContentItems.ResultsServiceForceVector,
                    ContentItems.ResultsUltimateForceVector, ContentItems.ResultsUltimateDisplacementVector,
                    ContentItems.ResultsServiceDisplacementVector, ContentItems.ResultsServiceReactions,
                    ContentItems.ResultsServiceSumOfReactions, ContentItems.ResultsUltimateReactions,
                    ContentItems.ResultsUltimateSumOfReactions, ContentItems.ResultsUltimateElementNodalMoments
                };

            // Old children are cleared first, so repeated refreshes do not stack duplicate
            // entries.
            resultOptions.ForEach(item => item.Children.Clear());

            // Each option child at index i becomes a view child titled from service load
            // combination i.
            Options.ResultsServiceForceVector.Children.ForEachItem((item, index)
                                                               => Create(item,
                                                                         CombinationType.Service,
                                                                         index,
                                                                         ContentItems.ResultsServiceForceVector));

            Options.ResultsServiceDisplacementVector.Children.ForEachItem((item, index)
                                                                      => Create(item,
                                                                                CombinationType.Service,
                                                                                index,
                                                                                ContentItems.ResultsServiceDisplacementVector));

            Options.ResultsServiceReactions.Children.ForEachItem((item, index)
                                                             => Create(item,
                                                                       CombinationType.Service,
                                                                       index,
                                                                       ContentItems.ResultsServiceReactions));

            Options.ResultsServiceSumOfReactions.Children.ForEachItem((item, index)
                                                                  => Create(item,
                                                                            CombinationType.Service,
                                                                            index,
                                                                            ContentItems.ResultsServiceSumOfReactions));

            Options.ResultsServiceSoilDispAndPressure.Children.ForEachItem((item, index)
                                                                       => Create(item,
                                                                                 CombinationType.Service,
                                                                                 index,
                                                                                 ContentItems.ResultsServiceSoilDispAndPressure));

            // Ultimate
            Options.ResultsUltimateForceVector.Children.ForEachItem((item, index)
                                                                => Create(item,
                                                                          CombinationType.Ultimate,
                                                                          index,
                                                                          ContentItems.ResultsUltimateForceVector));

            Options.ResultsUltimateDisplacementVector.Children.ForEachItem((item, index)
                                                                       => Create(item,
                                                                                 CombinationType.Ultimate,
                                                                                 index,
                                                                                 ContentItems.ResultsUltimateDisplacementVector));

            Options.ResultsUltimateReactions.Children.ForEachItem((item, index)
                                                              => Create(item,
                                                                        CombinationType.Ultimate,
                                                                        index,
                                                                        ContentItems.ResultsUltimateReactions));

            Options.ResultsUltimateSumOfReactions.Children.ForEachItem((item, index)
                                                                   => Create(item,
                                                                             CombinationType.Ultimate,
                                                                             index,
                                                                             ContentItems.ResultsUltimateSumOfReactions));

            Options.ResultsUltimateElementNodalMoments.Children.ForEachItem((item, index)
                                                                        => Create(item,
                                                                                  CombinationType.Ultimate,
                                                                                  index,
                                                                                  ContentItems.ResultsUltimateElementNodalMoments));

            // Service categories are linked by position, using the force vector child count as the
            // number of combinations.
            LinkChildrenOptions(Options.ResultsServiceForceVector.Children.Count,
                                ContentItems.ResultsServiceForceVector,
                                ContentItems.ResultsServiceDisplacementVector,
                                ContentItems.ResultsServiceReactions,
                                ContentItems.ResultsServiceSumOfReactions,
                                ContentItems.ResultsServiceSoilDispAndPressure);

            // Ultimate categories are linked the same way, using the ultimate force vector child
            // count.
            LinkChildrenOptions(Options.ResultsUltimateForceVector.Children.Count,
                                ContentItems.ResultsUltimateForceVector,
                                ContentItems.ResultsUltimateDisplacementVector,
                                ContentItems.ResultsUltimateReactions,
                                ContentItems.ResultsUltimateSumOfReactions,
                                ContentItems.ResultsUltimateElementNodalMoments);

            // Every new child starts unchecked; ApplyOptions then sets the checked states from the
            // options and model.
            resultOptions
                .ForEach(item
                                 => item.Children.ForEachItem(child
                                                                  => child.IsChecked = false));

            optionsHelper.ApplyOptions();
        });

        // Handlers are reattached only after the rebuild is complete.
        SubscribeEvents();
    }

    /// <summary>
    /// The option's index must be a valid index into the matching load combination list of
    /// currentModel. The new option attaches itself to the parent through its constructor, so the
    /// result is discarded.
    /// </summary>
    private void Create(Option option, CombinationType comboType, int index, ReportContentVisibilityOption parent)
    {
        var loadCombinations = comboType == CombinationType.Service
                                   ? currentModel.Input.ServiceLoadCombinationDefinitions
                                   : currentModel.Input.UltimateLoadCombinationDefinitions;
        string title = LabelExtensions.TruncatedText(loadCombinations[index].Label);

        _ = new ReportContentVisibilityOption(option, title, parent);
    }

    /// <summary>
    /// Parents are flagged as linked-option parents with propagation to linked options turned off.
    /// Example: with 3 combinations and five parents, the five second children are gathered and
    /// each is linked to the other four; parents with fewer children are skipped at that index.
    /// </summary>
    private void LinkChildrenOptions(int childrenCount, params ReportContentVisibilityOption[] options)
    {
        options.ForEachItem(item =>
                            {
                                item.PropagateIsCheckedToLinkedOptions = false;
                                item.IsLinkedOptionsParent = true;
                            });

        for (int index = 0; index < childrenCount; index++)
        {
            var childrenInDifferentOptions = options.Select(item => item.Children.ElementAtOrDefault(index))
                .Where(item => item != null)
                .ToList();

            foreach (var child in childrenInDifferentOptions)
            {
                // Except removes the child itself so no child is linked to itself.
                child.LinkedOptions.AddRange(childrenInDifferentOptions.Except(new[] { child }));
            }
        }
    }

    private void HandleScreenshoots(MatsReportingModel model)
    {
        // Previous checked values are saved by position before the children are replaced.
        var states = Options.Screenshoots.Children.Select(item => item.Value).ToList();

        Options.Screenshoots.Children.Clear();

        var counter = 0;

        // Keys are numbered from 0 in the order of the model's screenshots on each rebuild.
        model.Screenshots.ForEach(item => new MatsScreenshotOption(item, Options.Screenshoots, $"SP_SCR_B_{counter++}"));

        ContentItems.Screenshoots.Children.Clear();

        // The cast holds because every option child was just created as a screenshot option.
        Options.Screenshoots.Children.ForEach(item => _ = new ReportContentVisibilityOption(item, (item as MatsScreenshotOption).Image.Title, ContentItems.Screenshoots));

        // States are restored by position; new positions default to checked. Example: two saved
        // states and three screenshots leave the third checked.
        ContentItems.Screenshoots.Children.ForEachItem((item, index) => item.OnIsChecked(states.ElementAtOrDefault(index) ?? true));
    }

    private void MyUpdateTocState()
    {
        var fileFormat = applicationContext.Options.SelectedFileFormat;

        // The cover applies to Word, RTF and PDF, the contents to Word, RTF and Excel, and
        // screenshots only to Word or RTF when at least one exists and a model is loaded.
        ContentItems.Cover.IsEnabled = fileFormat.IsWordOrRtfFormat() || fileFormat.IsPdfFormat();
        ContentItems.Contents.IsEnabled = fileFormat.IsWordOrRtfFormat() || fileFormat.IsExcelFormat();
        ContentItems.Screenshoots.IsEnabled
            = fileFormat.IsWordOrRtfFormat() && ContentItems.Screenshoots.Children.Any() && currentModel != null;
    }

    /// <summary>
    /// With expand true, every item is first collapsed and enabled; RefreshExplorerConfiguration
    /// passes false so existing enabled states are kept.
    /// </summary>
    private void ApplyDefaults(bool expand = true)
    {
        if (expand)
        {
            ForEachItem(item =>
                        {
                            item.IsExpanded = false;
                            item.IsEnabled = true;
                        });
        }

        // Startup default configuration
        ContentItems.CoverContents.IsExpanded = true;
        ContentItems.Input.IsExpanded = true;
        ContentItems.Definitions.IsExpanded = true;
        ContentItems.InputGridLines.IsExpanded = false;
        ContentItems.Objects.IsExpanded = false;
        ContentItems.Properties.IsExpanded = false;
        ContentItems.Restraints.IsExpanded = false;
        ContentItems.LoadCaseCombo.IsExpanded = false;
        ContentItems.Assignments.IsExpanded = true;
        ContentItems.AnalyticalModel.IsExpanded = false;
        ContentItems.Results.IsExpanded = false;
        ContentItems.Screenshoots.IsExpanded = true;

        // Number of results in explorer reduced by default
        ContentItems.Results.RefreshEnabled(false, false, true);

        // Analytical Model off by default
        ContentItems.AnalyticalModel.RefreshEnabled(false, false, true);
    }

    private void CreateItems()
    {
        // The order here is the order of the top-level items in the explorer.
        Items.AddRange(ContentItems.CoverContents,
                       ContentItems.Input,
                       ContentItems.Definitions,
                       ContentItems.Assignments,
                       ContentItems.AnalyticalModel,
                       ContentItems.Results,
                       ContentItems.Screenshoots);
    }

    /// <summary>
    /// Solver messages are never offered in this explorer.
    /// </summary>
    private void SetReporterSpecificEnabledStates()
    {
        Options.ResultsSolverMessages.IsEnabled = false;
    }
}
