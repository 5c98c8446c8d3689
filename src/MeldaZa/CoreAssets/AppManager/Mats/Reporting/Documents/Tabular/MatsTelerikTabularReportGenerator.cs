/*
 * Renders report pages into a grid and keeps track of which result tables were large. Before a
 * page with a specification table is rendered, that table's results are loaded for the model's
 * node and element limits. After rendering, the table's specification is recorded when the loaded
 * row count exceeds a reporter setting. Reset empties that record before the base reset runs, and
 * row indices for report elements come from a provider built on the model.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Tabular.TelerikGrid;
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering;
using Telerik.Windows.Controls.GridView;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.API;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using Reports.TableWriting;
using Limits;
using ReportContent;
using ReportFormatting;
using ResultTables;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tabular
{
    public sealed class MatsTelerikTabularReportGenerator : TelerikGridReportGenerator
    {
        private readonly DocumentContentBuilder contentBuilder;
        private readonly IMatsReporterSettingsManager settingsManager;
        private readonly IMatsFormattingSettingsContainer rowIndices;
        /// <summary>
        /// Holds the specifications of rendered tables whose row count was above the keep
        /// threshold; Reset clears it.
        /// </summary>
        private readonly List<TableSpecification> loadedTables = new List<TableSpecification>();

        public MatsTelerikTabularReportGenerator(TelerikGridRenderer gridRenderer, DocumentContentBuilder definition, IMatsReporterSettingsManager settings) 
            : base(gridRenderer)
        {
            if (gridRenderer == null)
            {
                throw new ArgumentNullException(nameof(gridRenderer));
            }
            // The builder is required, and it supplies both the model for results and the content
            // passed to Initialize.
            contentBuilder = definition ?? throw new ArgumentNullException(nameof(definition));
            // settings may be null here, in which case RenderPage tracks no result tables.
            settingsManager = settings;

            Initialize(definition);
            // The row-index provider is built on the same model whose results RenderPage loads.
            rowIndices = new RowIndexProvider(definition.Model);
        }

        public List<TableSpecification> LoadedTables => loadedTables;

        protected override void Reset()
        {
            LoadedTables.Clear();
            base.Reset();
        }

        protected override int[] GetRowIndices(ReportElement element)
        {
            return rowIndices.Get(element);
        }

        protected override void RenderPage(Page page)
        {
            TableResult tableResult = null;
            // Only pages holding a SpecificationTableBase load results; any other page leaves
            // tableResult null and is never recorded.
            SpecificationTableBase table = page.Table as SpecificationTableBase;

            if (table != null)
            {
                LimitRange limits = contentBuilder.Model.ResultsLimits;
                // The load request combines the table's specification with the node range
                // NodesFrom..NodesTo and the element range ElementFrom..ElementTo from the model's
                // result limits.
                TableRanges ranges = new TableRanges(table.Specification, limits.NodesFrom, limits.NodesTo, limits.ElementFrom, limits.ElementTo);
                tableResult = contentBuilder.Model?.Results?.Manager?.LoadTable(ranges);
            }

            // Results are loaded before the base render and the row count is checked after it.
            base.RenderPage(page);

            // The comparison is strict: with a threshold of 1000, a 1500-row table is recorded and
            // a table of exactly 1000 rows is not.
            if (tableResult != null && settingsManager != null && tableResult.NumOfRows > settingsManager.ReporterMaxNumberOfLazyRowsToKeep)
            {
                LoadedTables.Add(table.Specification);
            }
        }
    }
}
