/*
 * Builds the load-combination table: one row per service or ultimate combination and one column
 * per load case, each cell holding that combination's coefficient for the case. WriteTables gets
 * case-index ranges from RangeSplitter and skips any range that starts past the defined cases. For
 * each remaining range it creates a table, writes the three header rows through WriteHeader, then
 * writes the coefficient rows. Case columns are matched to coefficients by a letter derived from
 * the case's position in LoadCaseDefinitions. The optional emptyRowWriter callback runs after
 * every table written, including the last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Reports.TableWriting;
using Aspose.Words.Tables;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace CombinationTables
{
    internal sealed class LoadCombinationsTable : MatsTableBase
    {
        /// <summary>
        /// True selects ServiceLoadCombinationDefinitions and false selects
        /// UltimateLoadCombinationDefinitions; the constructor default is true.
        /// </summary>
        private readonly bool isService;
        /// <summary>
        /// Optional callback, null by default, invoked once after each table; when null the call is
        /// skipped.
        /// </summary>
        private readonly Action emptyRowWriter;
        private bool splitIntoMultipleTables;

        public LoadCombinationsTable(MatsReportingModel model, bool splitIntoMultipleTables = false, bool isService = true, Action emptyRowWriter = null)
            : base(model)
        {
            this.isService = isService;
            this.emptyRowWriter = emptyRowWriter;
            SplitIntoMultipleTables = splitIntoMultipleTables;
        }

        /// <summary>
        /// The value is read only when Write runs, so setting it after construction affects the
        /// next Write.
        /// </summary>
        public bool SplitIntoMultipleTables { get => splitIntoMultipleTables; set => splitIntoMultipleTables = value; }

        public override IEnumerable<string> GetExcludedFields()
        {
            // One note is yielded: the localized string after "NOTE: ", passed through Dot().
            yield return "NOTE: " + Strings.StringFactorsListedOnlyForCasesWithDefinedLoads.Dot();
        }

        public override void Write(ITableWriterFactory writer)
        {
            WriteTables(writer);
        }

        private void WriteTables(ITableWriterFactory writer)
        {
            // Splitting is skipped when LayoutOptions.IsWideFormat reports the writer's layout, so such
            // output always gets one table of up to 26 cases.
            var split = SplitIntoMultipleTables && !LayoutOptions.IsWideFormat(writer);
            // A split table holds 9 cases and an unsplit one holds 26, which matches the 26
            // letters A to Z that case indices map to.
            var casesPerTable = split ? 9 : 26;
            var ranges = RangeSplitter.Split(split ? casesPerTable : int.MaxValue, 26);

            var combinations = isService
                ? Model.Input.ServiceLoadCombinationDefinitions.ToList()
                : Model.Input.UltimateLoadCombinationDefinitions.ToList();
            var loadCases = Model.Input.LoadCaseDefinitions;

            // Each plan is used as an inclusive AbsoluteStart..AbsoluteEnd span of load-case
            // indices.
            foreach (var tablePlan in ranges)
            {
                // A range starting at or past the case count produces no table and no
                // emptyRowWriter call; with 5 cases, a range starting at index 9 is skipped.
                if (loadCases.Count <= tablePlan.AbsoluteStart)
                {
                    continue;
                }

                // The span is inclusive, so start 9 and end 17 give 9 case columns.
                var caseCount = (tablePlan.AbsoluteEnd - tablePlan.AbsoluteStart) + 1;
                // Weights of 1.5 for the label column and 1.0 per case are built for a full table
                // of casesPerTable cases and normalized before being cut to 1 + caseCount. A
                // shorter last range therefore keeps the column proportions of a full table.
                var widths = new ColumnWidths(new[] { 1.5, }.Concat(Enumerable.Repeat(1.0, casesPerTable)).ToArray()).Normalize().Take(1 + caseCount).ToArray();

                using (var table = writer.Create(3, widths))
                {
                    if (LayoutOptions.IsWideFormat(writer))
                    {
                        // Wide formats get a 250 percent preferred width.
                        TableLayout.SetPreferredWidthPercent(table, 250f);
                    }

                    // For the Aspose writer, autofit is turned off and column widths are fixed, so
                    // the normalized widths computed above are kept.
                    if (table is AsposeTableWriter asposeTable)
                    {
                        asposeTable.AutoSizeMode = AutoSizeMode.None;
                        asposeTable.TableWidthType = TableWidthMode.Pct;
                        asposeTable.AllowAutoFit = false;
                        asposeTable.TableAlignment = TableAlignment.Left;
                        asposeTable.FixColumnWidths = true;
                    }

                    WriteHeader(tablePlan, table, loadCases);

                    foreach (var combination in combinations)
                    {
                        table.WriteCell(LabelExtensions.TruncatedText(combination));

                        // Each row gets one cell per slot in the range, matching the header cell
                        // count.
                        for (int r = tablePlan.AbsoluteStart; r <= tablePlan.AbsoluteEnd; r++)
                        {
                            if (r < loadCases.Count)
                            {
                                // The index maps to an uppercase letter: 0 gives "A" and 2 gives
                                // "C".
                                var letter = System.Convert.ToChar(65 + r).ToString(CultureInfo.InvariantCulture);
                                // The letter is compared case-insensitively. The coefficient is
                                // null when the combination has no coefficient list or no entry
                                // for that case, and the null is passed on to the formatter.
                                var coefficient = combination.LoadCaseCoefficients?.FirstOrDefault(_ => string.Equals(_.LoadCase, letter, StringComparison.OrdinalIgnoreCase))?.Coefficient;
                                table.WriteCell(NumberFormatter.Format(coefficient, NativeNumberFormat.F9_3));
                            }
                            else
                            {
                                // Slots past the last defined case are filled with "-" so every
                                // row stays aligned with the header.
                                table.WriteCell("-");
                            }
                        }
                    }

                    if (LayoutOptions.IsPagedDocument(table))
                    {
                        // For paged output, the preferred width is the sum of the trimmed
                        // normalized widths times 100.
                        table.PreferredWidth = (float)widths.Sum() * 100;
                    }
                }

                emptyRowWriter?.Invoke();
            }
        }

        /// <summary>
        /// Writes three rows of 1 + count cells each: case letters, case types, and truncated case
        /// labels. Slots past the end of loadCases get blank cells so they line up with the "-"
        /// data cells.
        /// </summary>
        private void WriteHeader(LoadCaseRange range, ITableWriter table, List<LoadCaseDefinition> loadCases)
        {
            table.WriteCell(Strings.StringComboCase);

            // Letters run on from the range start; a start of 9 gives J, K, L and so on.
            var first = System.Convert.ToChar(65 + range.AbsoluteStart);
            var count = (range.AbsoluteEnd - range.AbsoluteStart) + 1;
            for (int offset = 0; offset < count; offset++)
            {
                table.WriteCell(System.Convert.ToChar(first + offset).ToString());
            }

            table.WriteCell(Strings.StringType);

            for (int index = range.AbsoluteStart; index <= range.AbsoluteEnd; index++)
            {
                // ElementAtOrDefault returns null for an index past the end of the list instead of
                // throwing.
                var lc = loadCases.ElementAtOrDefault(index);
                if (lc is null)
                {
                    table.WriteCell(string.Empty);
                }
                else
                {
                    table.WriteCell(BuildLoadCaseCombinationName(EnumLabels.LoadCaseTypeLabel(lc.LoadCaseType)));
                }
            }
            // Bold is switched on only for the "Combo./Label" cell and is reset immediately
            // afterwards.
            table.CurrentStyle.Bold = true;
            table.WriteCell("Combo./Label");
            table.CurrentStyle.Bold = false;

            for (int index = range.AbsoluteStart; index <= range.AbsoluteEnd; index++)
            {
                var lc = loadCases.ElementAtOrDefault(index);
                // A missing case passes null, which BuildLoadCaseCombinationName turns into an
                // empty cell.
                table.WriteCell(BuildLoadCaseCombinationName(lc != null ? LabelExtensions.TruncatedText(lc) : null));
            }
        }

        /// <summary>
        /// A name of 9 or more characters is cut to its first 8 characters, then Dot() is applied
        /// three times. For example, "Wind load X" (11 characters) becomes "Wind loa" before the
        /// dots. Shorter or whitespace-only names are returned unchanged, and null becomes an empty
        /// string.
        /// </summary>
        private string BuildLoadCaseCombinationName(string name)
        {
            if (!string.IsNullOrWhiteSpace(name) && name.Length >= 9)
                return name.Substring(0, 8).Dot().Dot().Dot();
            else
                return name ?? string.Empty;
        }
    }
}
