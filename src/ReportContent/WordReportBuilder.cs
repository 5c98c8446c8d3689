/*
 * Builds the CSV-based form of the report. Text passes through TextSymbolFormatter on its way to
 * the given output sink. Content comes from a DocumentContentBuilder over the options and model,
 * and no document preparation step runs. Each specification table loads its results for the active
 * node and element range before the base writes it. Afterwards, the results are cleared when the
 * row count passes the configured limit.
 */
using System;
using Reports.TableWriting;
using Aspose.Words;
using Reports.Csv;
using Limits;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using TextUtilities;

namespace ReportContent
{
    internal sealed class WordReportBuilder : CsvReportGenerator
    {
        private readonly MatsReportingModel _model;
        private readonly IMatsReporterSettingsManager _settings;

        public WordReportBuilder(
            MatsDocumentContentOptions options,
            MatsReportingModel model,
            OutputSink sink,
            IMatsReporterSettingsManager settings)
            : base(new CsvWriterContext(new TextSymbolFormatter(), sink))
        {
            // Options are checked here but not stored; the content builder below is their only
            // consumer.
            if (ReferenceEquals(options, null))
            {
                throw new ArgumentNullException(nameof(options));
            }

            _model = model ?? throw new ArgumentNullException(nameof(model));
            _settings = settings;
            Initialize(new DocumentContentBuilder(options, model));
        }

        /// <summary>
        /// The empty body replaces the base preparation entirely, so no table of contents or other
        /// preparation happens for this output.
        /// </summary>
        protected override void PrepareDocument()
        {
        }

        protected override void DoOnTableCreated(string name, ReportElement tableData)
        {
            SpecificationTableBase contentControl = tableData as SpecificationTableBase;
            TableResult results = null;
            if (!ReferenceEquals(contentControl, null))
            {
                // The model flag alone chooses between results limits and reporter limits.
                LimitRange limitSelector = _model.UseResultsElementAndNodeLimits
                    ? _model.ResultsLimits
                    : _model.ReporterLimits;

                TableRanges resultsKey = new TableRanges(
                    contentControl.Specification,
                    limitSelector.NodesFrom,
                    limitSelector.NodesTo,
                    limitSelector.ElementFrom,
                    limitSelector.ElementTo);
                // The null-conditional chain leaves results null when Results or its Manager is
                // missing. The clear step below is then skipped.
                results = _model.Results?.Manager?.LoadTable(resultsKey);
            }

            base.DoOnTableCreated(name, tableData);

            if (!ReferenceEquals(contentControl, null)
                && !ReferenceEquals(results, null)
                && results.NumOfRows > _settings.ReporterMaxNumberOfLazyRowsToKeep)
            {
                // Runs only after the base has written the table, and only when the loaded table
                // has more rows than ReporterMaxNumberOfLazyRowsToKeep.
                _model.Results?.Manager?.ClearResults(contentControl.Specification);
            }
        }
    }
}
