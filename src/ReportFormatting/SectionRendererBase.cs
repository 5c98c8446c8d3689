/*
 * Base for report sections that share one ReportPageContext. It gives them the model and options,
 * plus helpers for bookmarked headers, for loading result tables within the chosen node and
 * element limits, for dropping cached results of large tables and for test-tag separators.
 */
using System.Collections.Generic;
using ReportSections;
using Reports.TableWriting;
using Aspose.Words;
using Limits;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.Text;

namespace ReportFormatting
{
    internal abstract class SectionRendererBase : SectionBase
    {
        private readonly ReportPageContext _context;

        protected SectionRendererBase(ReportPageContext context)
            : base(context)
        {
            _context = context;
        }

        public ReportPageContext Context
        {
            get { return _context; }
        }

        protected MatsReportingModel Model
        {
            get { return Context.Model; }
        }

        protected MatsDocumentContentOptions Options
        {
            get { return Context.Options; }
        }

        public void WriteLinesWithOption(IEnumerable<string> descriptionLines, bool isSticky, Option option){
            // Renders the header under the bookmark name that Options returns for option.
            RenderHeader(descriptionLines, isSticky, Options.GetBookmarkName(option));
        }
        
        /// <summary>
        /// Only SpecificationTableBase sections load data; other sections get null. Limits come
        /// from ResultsLimits when UseResultsElementAndNodeLimits is set and from ReporterLimits
        /// otherwise, and a null Results or Manager also yields null.
        /// </summary>
        protected TableResult LoadTableData(ReportElement section)
        {
            var results = section as SpecificationTableBase;
            if (results != null)
            {
                LimitRange tableLimits = Model.UseResultsElementAndNodeLimits ? Model.ResultsLimits : Model.ReporterLimits;
                var queryCriteria = new TableRanges(results.Specification, tableLimits.NodesFrom, tableLimits.NodesTo, tableLimits.ElementFrom, tableLimits.ElementTo);
                return Model.Results?.Manager?.LoadTable(queryCriteria);
            }
            return null;
        }

        /// <summary>
        /// Clears stored results for the table's specification only when the row count exceeds
        /// ReporterMaxNumberOfLazyRowsToKeep. With a limit of 1000, a 1500-row table is cleared and
        /// a 1000-row one is kept. Null tableData and other section types do nothing.
        /// </summary>
        protected void ReleaseLazyRows(ReportElement section, TableResult tableData)
        {
            var results = section as SpecificationTableBase;
            if (results != null)
            {
                if (tableData != null && tableData.NumOfRows > Context.Settings.ReporterMaxNumberOfLazyRowsToKeep)
                    Model.Results?.Manager?.ClearResults(results.Specification);
            }
        }

        public void WriteWithOption(ReportElement section, Option option)
        {
            RenderHeader(section, Options.GetBookmarkName(option));
        }
        
        /// <summary>
        /// Always ends the section with an empty body-text terminator; only a text renderer with
        /// XML test tags enabled then writes U+001E, the ASCII record separator, as a marker.
        /// </summary>
        protected void WriteTestTagSeparator()
        {
            Renderer.WriteSectionTerminator(string.Empty, StyleIdentifier.BodyText, null, null, null);
            if (Context.Renderer is TextContentRenderer && Context.RenderXmlTestTags)
                Context.Renderer.Write('\u001E'.ToString(), StyleIdentifier.BodyText, ParagraphAlignment.Left);
        }
    }
}
