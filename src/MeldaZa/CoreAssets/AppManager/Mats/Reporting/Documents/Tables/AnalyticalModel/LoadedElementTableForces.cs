/*
 * Builds a three-column table with one row for each surface load on each mesh element, showing the
 * element ID, the load case and the formatted Wz. GetLoadedElements flattens the ordered elements'
 * surface loads into LoadedElement records, formats each Wz with the default unit's formatter, and
 * sorts the records by load case. Write then emits a label row, a unit row and those records,
 * keeping only elements that pass IsInElementRange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;

namespace MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents.Tables.AnalyticalModel
{
    /// <summary>
    /// Create 3 columns table: Element ID, Load case, Wz
    /// </summary>
    internal sealed class LoadedElementTableForces : MatsTableBase
    {
        #region Constructors

        public LoadedElementTableForces(MatsReportingModel model)
            : base(model)
        {
        }

        #endregion Constructors

        #region Nested Types

        /// <summary>
        /// Holds one display row; Wz is kept as already-formatted text, so no numeric work happens
        /// after GetLoadedElements.
        /// </summary>
        private sealed class LoadedElement
        {
            #region Properties

            public int ElementId { get; set; }

            public string LoadCase { get; set; }

            public string Wz { get; set; }

            #endregion Properties
        }

        #endregion Nested Types

        #region Methods

        public override void Write(Reports.TableWriting.ITableWriterFactory renderer)
        {
            // The three equal ratios are normalized, so the columns share the table width evenly.
            using (var table = renderer.Create(2, new ReportFormatting.ColumnWidths(new double[] { 1, 1, 1 }).Normalize()))
            {
                // The records are built and sorted once before any row is written.
                var loadedElements = GetLoadedElements().ToList();
                Reports.TableWriting.TableLayout.ApplyWidth(table, 50);
                table.SetAlignment(ParagraphAlignment.Right);
                table.WriteRow(new[] { "Element ID", "Load case", "Wz" });
                // The first two cells are left blank so the unit symbol sits under the Wz label.
                table.WriteRow(new[] { String.Empty, String.Empty, GetUnitSymbol(Units.LoadsSurfaceWz) });
                foreach (var loadedElement in loadedElements)
                {
                    // Records for elements outside the table's element range are dropped; the
                    // three cells written below fill the Element ID, Load case and Wz columns in
                    // that order.
                    if (IsInElementRange(table, loadedElement.ElementId))
                    {
                        table.WriteCells(loadedElement.ElementId);
                        table.WriteCells(loadedElement.LoadCase);
                        table.WriteCells(loadedElement.Wz);
                    }
                }
            }
        }

        /// <summary>
        /// Elements without surface loads add nothing, and an element with several loads adds one
        /// record per load.
        /// </summary>
        private IEnumerable<LoadedElement> GetLoadedElements()
        {
            var meshElements = AnalyticalModel.GetOrderedElements().ToList();
            var formatter = Units.LoadsSurfaceWz.DefaultUnit.UnitValueFormatter;
            var maxStrengthLoadedElements = new List<LoadedElement>();
            for (var i = 0; i < meshElements.Count; i++)
            {
                foreach (var loadCase in meshElements[i].ModelShape.SurfaceLoads)
                {
                    maxStrengthLoadedElements.Add(new LoadedElement
                    {
                        ElementId = meshElements[i].Id,
                        LoadCase = loadCase.LoadCase,
                        Wz =  formatter.CreateDisplayValue(loadCase.Wz)
                    });
                }
            }
            // OrderBy is stable, so records with the same load case keep the mesh element order.
            // For example, element 1 with cases A and B and element 2 with case A come out as A/1,
            // A/2, B/1.
            return maxStrengthLoadedElements.OrderBy(a => a.LoadCase);
        }

        #endregion Methods
    }
}
