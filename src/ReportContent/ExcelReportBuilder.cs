/*
 * Builds the Excel form of the report on top of a workbook generator whose rich text goes through
 * RichTextWriter. Break rows come from a RowIndexProvider. The table of contents is prepared only
 * when contents are on for Excel. Each table that is a SpecificationTableBase has its results
 * loaded for the active node and element range before the base writes it. Afterwards, those
 * results are cleared from the manager when the table exceeds the configured row limit.
 */
using System;
using Reports.TableWriting;
using Deformatting;
using Limits;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Localizer;

namespace ReportContent
{
    internal sealed class ExcelReportBuilder : ExcelReportGenerator
    {
        private readonly MatsDocumentContentOptions _options;
        private readonly MatsReportingModel _model;
        private readonly IMatsReporterSettingsManager _settings;
        private readonly IMatsFormattingSettingsContainer _settingsContainer;

        public ExcelReportBuilder(
            MatsDocumentContentOptions options,
            MatsReportingModel model,
            IMatsReporterSettingsManager settings,
            bool useSimpleSheetName)
            : base(new WorkbookContext(new RichTextWriter()), useSimpleSheetName)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            // The provider is built from the same model and answers each GetBreakRows call for
            // this builder.
            _settingsContainer = new RowIndexProvider(model);
            DocumentContentBuilder formattingManager = new DocumentContentBuilder(options, model);
            // Content is assembled from the same options and model held in the fields, so the
            // layout and the limit lookups below agree.
            Initialize(formattingManager);
        }

        protected override int[] GetBreakRows(ReportElement dataSheet)
        {
            return _settingsContainer.Get(dataSheet);
        }

        /// <summary>
        /// The table of contents is prepared only when contents are switched on for Excel, using its
        /// bookmark name.
        /// </summary>
        protected override void PrepareDocument()
        {
            if (_options.Contents.IsOnForExcel())
            {
                // The bookmark name is set before the base call so it is in place while the base
                // preparation runs.
                TableOfContentsBookmarkName = _options.Contents.BookmarkName;
                base.PrepareDocument();
            }
        }

        protected override void DoOnTableCreated(string name, ReportElement tableData)
        {
            SpecificationTableBase contentControl = tableData as SpecificationTableBase;
            TableResult results = null;
            if (!ReferenceEquals(contentControl, null))
            {
                // Only the model flag decides here. Unlike the range checks in MatsTableBase, no
                // writer layout option is consulted.
                LimitRange limitSelector = _model.UseResultsElementAndNodeLimits
                    ? _model.ResultsLimits
                    : _model.ReporterLimits;

                // The lookup key combines the table's specification with the node range and then
                // the element range, in that argument order.
                TableRanges resultsKey = new TableRanges(
                    contentControl.Specification,
                    limitSelector.NodesFrom,
                    limitSelector.NodesTo,
                    limitSelector.ElementFrom,
                    limitSelector.ElementTo);
                results = _model.Results.Manager.LoadTable(resultsKey);
            }

            // Runs between the load and the clear, so the base writes the table before its results
            // can be released.
            base.DoOnTableCreated(name, tableData);

            // Tables that are not specification tables, or whose load gave no result, keep their
            // results. Otherwise, a table with more rows than ReporterMaxNumberOfLazyRowsToKeep
            // has its specification's results cleared, and one at or below the limit keeps them.
            if (!ReferenceEquals(contentControl, null)
                && !ReferenceEquals(results, null)
                && results.NumOfRows > _settings.ReporterMaxNumberOfLazyRowsToKeep)
            {
                _model.Results?.Manager?.ClearResults(contentControl.Specification);
            }
        }
    }
}
