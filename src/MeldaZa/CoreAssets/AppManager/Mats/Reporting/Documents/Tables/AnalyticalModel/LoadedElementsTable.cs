/*
 * Builds a matrix of surface loads: one row per loaded mesh element and one column per load-case
 * letter from A to Z. Each cell shows the formatted Wz of the first load whose case name contains
 * that letter. Write caches the ordered elements and the loaded subset, then WriteTables splits
 * the 26 letters into ranges and writes one table per range. The chunk size is 9 when splitting is
 * requested and the renderer is not wide format, and int.MaxValue otherwise. The optional callback
 * runs after every table, and rows whose letter cells are all blank are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Tables;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.AnalyticalModel
{
    internal sealed class LoadedElementsTable : MatsTableBase
    {
        #region Fields
        private List<MeshElement> _meshElements;
        private List<MeshElement> _meshElementsWithSurfaceLoad;
        /// <summary>
        /// Comes from the emptyRowWriter argument and may be null; it is invoked between and after
        /// tables.
        /// </summary>
        private readonly Action _continueWriteTable;
        private bool _splitIntoMultipleTables;
        #endregion Fields

        #region Constructors

        public LoadedElementsTable(MatsReportingModel model, bool splitIntoMultipleTables = false, Action emptyRowWriter = null)
            : base(model)
        {
            _continueWriteTable = emptyRowWriter;
            SplitIntoMultipleTables = splitIntoMultipleTables;
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Can be changed after construction; it is read only when WriteTables runs.
        /// </summary>
        public bool SplitIntoMultipleTables
        {
            get
            {
                return _splitIntoMultipleTables;
            }
            set
            {
                _splitIntoMultipleTables = value;
            }
        }
        #endregion Properties

        #region Methods

        public override void Write(Reports.TableWriting.ITableWriterFactory renderer)
        {
            // With no analytical model, nothing is written and the callback is not invoked.
            if (AnalyticalModel == null)
            {
                return;
            }
            _meshElements = AnalyticalModel.GetOrderedElements().ToList();
            // Only elements with at least one surface load get a row, so unloaded elements never
            // appear in any range.
            _meshElementsWithSurfaceLoad = _meshElements.Where(element => element.ModelShape.SurfaceLoads.Any()).ToList();
            WriteTables(renderer);
        }

        private void WriteTables(Reports.TableWriting.ITableWriterFactory renderer)
        {
            var letterCount = 26;
            // Wide format overrides the split request, so all letters go into one chunk size of
            // int.MaxValue.
            var limitColumns = SplitIntoMultipleTables && !Reports.TableWriting.LayoutOptions.IsWideFormat(renderer);
            var columnsPerTable = limitColumns ? 9 : letterCount;
            var ranges = ReportFormatting.RangeSplitter.Split(limitColumns ? columnsPerTable : int.MaxValue, letterCount);
            var formatter = Units.LoadsSurfaceWz.DefaultUnit.UnitValueFormatter;
            var unitSymbol = GetUnitSymbol(Units.LoadsSurfaceWz);
            foreach (var range in ranges)
            {
                // Ranges hold zero-based letter indices. For example, start 9 and end 17 gives 9
                // letters, J to R.
                var rangeLength = range.AbsoluteEnd - range.AbsoluteStart + 1;
                // Widths are computed for a full table of columnsPerTable letters plus the element
                // column and then truncated. A shorter last range therefore keeps the same column
                // widths instead of stretching; for instance, 8 letters use 9 of the 10 widths.
                var ratios = Enumerable.Repeat(1.0, columnsPerTable + 1).ToArray();
                var widths = new ReportFormatting.ColumnWidths(ratios).Normalize().Take(1 + rangeLength).ToArray();
                using (var table = renderer.Create(2, widths))
                {
                    if (Reports.TableWriting.LayoutOptions.IsWideFormat(renderer))
                    {
                        Reports.TableWriting.TableLayout.ApplyWidth(table, 250);
                    }
                    // For the Aspose writer, autofit and auto-sizing are turned off and widths are
                    // fixed, so the computed column widths are kept as given.
                    if (table is AsposeTableWriter asposeWriter)
                    {
                        asposeWriter.AutoSizeMode = Reports.TableWriting.AutoSizeMode.NoAutoSize;
                        asposeWriter.TableWidthType = Reports.TableWriting.TableWidthMode.Fixed;
                        asposeWriter.AllowAutoFit = false;
                        asposeWriter.TableAlignment = TableAlignment.Left;
                        asposeWriter.FixColumnWidths = true;
                    }
                    // One element column plus one column per letter; this equals rangeLength + 1.
                    int columnCount = range.AbsoluteEnd - range.AbsoluteStart + 2;
                    table.SetAlignment(ParagraphAlignment.Right);
                    // 65 is 'A', so the first header letter is the range start. For example, start
                    // 9 and count 10 give Element, Case J to Case R.
                    table.WriteRow(GetHeaderCells(((char)(65 + range.AbsoluteStart)), columnCount).ToArray());
                    table.WriteRow(GetUnitCells(unitSymbol, columnCount).ToArray());
                    for (var index = 0; index < _meshElementsWithSurfaceLoad.Count; index++)
                    {
                        MeshElement element = _meshElementsWithSurfaceLoad[index];
                        if (IsInElementRange(table, element.Id))
                        {
                            var row = new List<string>() { (element.Id).ToString() };
                            for (var letter = ((char)(65 + range.AbsoluteStart)); letter <= ((char)(65 + range.AbsoluteEnd)); letter++)
                            {
                                // Matching is by substring, so a case name containing several
                                // letters fills every matching column. When several loads match,
                                // FirstOrDefault takes the first one's Wz.
                                if (element.ModelShape.SurfaceLoads.Select(load => load.LoadCase).Any(loadCase => loadCase.Contains(letter)))
                                {
                                    row.Add(formatter.CreateDisplayValue(element.ModelShape.SurfaceLoads.FirstOrDefault(load => load.LoadCase.Contains(letter)).Wz));
                                }
                                else
                                {
                                    row.Add(string.Empty);
                                }
                            }
                            // Distinct collapses repeated blanks. For example, element 7 with
                            // cells "", "" becomes {"7", ""}, which HasValues rejects, so the row
                            // is not written.
                            if (HasValues(row.Distinct()))
                            {
                                table.WriteRow(row.ToArray());
                            }
                        }
                    }
                    // The preferred width is set only when the layout uses it, scaled from the sum
                    // of the normalized widths.
                    if (Reports.TableWriting.LayoutOptions.UsesPreferredWidth(table))
                    {
                        table.PreferredWidth = (float)widths.Sum() * 100;
                    }
                }
                // Runs after each table, including the last, so the caller can insert spacing
                // between tables.
                _continueWriteTable?.Invoke();
            }
        }

        /// <summary>
        /// Returns false only for a collapsed row with exactly two entries whose second one is
        /// blank; any row with three or more distinct entries passes.
        /// </summary>
        private bool HasValues(IEnumerable<string> cells)
        {
            return cells.Count() != 2 || !string.IsNullOrEmpty(cells.ElementAt(1));
        }

        /// <summary>
        /// Index 0 is the element label; index n maps to firstLetter + n - 1. For example, 'J' with
        /// count 3 yields Element, Case J, Case K.
        /// </summary>
        private IEnumerable<string> GetHeaderCells(char firstLetter, int count)
        {
            for (int index = 0; index < count; index++)
            {
                if (index == 0)
                {
                    yield return Strings.StringElement;
                    continue;
                }
                yield return Strings.StringCase + " " + ((char)(firstLetter + index - 1)).ToString();
            }
        }

        /// <summary>
        /// Leaves the element column blank and repeats the unit symbol under every letter column.
        /// </summary>
        private IEnumerable<string> GetUnitCells(string text, int count)
        {
            for (int index = 0; index < count; index++)
            {
                if (index == 0)
                {
                    yield return string.Empty;
                    continue;
                }
                yield return text;
            }
        }

        #endregion Methods
    }
}
