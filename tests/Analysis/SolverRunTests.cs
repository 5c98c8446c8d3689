/*
 * Tests that run a small mat model through the whole solver path and check the results, plus
 * direct checks of contour-cell interpolation and palette entries. The solve helper works in a
 * fresh temporary folder. It prepares the storage model, computes the analytical model and
 * converts it to solver units, then writes the solver input. Next it runs the external solver
 * process and requires its messages to report completion. Finally it reads the results back
 * through SolverInterop and passes them to a per-test callback, and it deletes the folder
 * afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Io;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
using ResultTables;
using Xunit;
using DataPoint = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace Analysis
{
    /// <summary>Runs through ModelSolver and SolverProcessRunner, so it builds once Products/Mats is in.</summary>
    public class SolverRunTests
    {
        /// <summary>
        /// Writes the solver input of the model, runs the solver stand-in through SolverProcessRunner as the
        /// program does (FemAnalyzer64/symeVo.exe beside the program) and reads the results.
        /// </summary>
        private static void Solve(MainStorageModel model, Action<bool, SolverInterop, SolverResultsModel, AnalyticalModel, MainStorageModel> check)
        {
            // A GUID in "N" format (32 hex digits, no dashes) gives every run its own folder, so
            // runs never share files; projectPath is given both to input preparation and to the
            // file provider, so both use the same location.
            string folder = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string projectPath = Path.Combine(folder, "mat.mats");
            try
            {
                // The units returned here feed the converter two lines down, so this call must
                // come first; the analytical model is built from the original model and only then
                // converted from model units to solver units.
                ModelSolver.PrepareStorageModel(model, out var reference, out var modelUnit, out var solverUnit);
                var analytical = ModelSolver.CalculateAnalyticalModel(model, DefaultCancellationToken.None);
                var solverModel = new AnalyticalModelUnitsConverter(modelUnit, solverUnit).Convert(analytical);
                string input = ModelSolver.PrepareSolverInput(projectPath, reference, model, solverModel, CancellationToken.None);

                var runner = new SolverProcessRunner(input, CancellationToken.None, false);
                string messages = string.Empty;
                // Lines are joined with newlines so the check below finds the completion text
                // anywhere in the output; if it is missing, the test fails before any results are
                // read.
                runner.MessageReceived += (sender, line) => messages += line + "\n";
                runner.RunSolver();
                Assert.Contains("Solution completed", messages);

                var interop = new SolverInterop(SolverFileProvider.FromPath(null, projectPath));
                var results = new SolverResultsModel();
                // The callback gets the converted solver model and the reference model from
                // PrepareStorageModel, not the model the test passed in, along with Solve's
                // success flag.
                check(interop.Solve(solverModel, model, reference, results, true), interop, results, solverModel, reference);
            }
            finally
            {
                // Deleting recursively in finally removes the folder and everything in it even
                // when an assertion throws.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SolverRunIsReadBackAndContoursDrawToAnImage()
        {
            var model = AnalyticalModelTests.SmallMat();
            Solve(model, (solved, interop, results, solverModel, reference) =>
            {
                Assert.True(solved);

                // Equilibrium: the soil carries the column load and the self weight of the 2 ft slab.
                var sum = new TableSpecification { TableType = TableKind.SumOfReactions, ResultType = ResultKind.Service, CombinationIndex = 0, AffectedItem = AffectedItemKind.Node };
                // The sum-of-reactions table has to load before ServiceSumOfReactions is read.
                Assert.True(results.Manager.LoadTable(new TableRanges(sum, 1, solverModel.Joints.Count, 1, 1)).Success);
                var reactions = results.ServiceSumOfReactions[0].Single();
                // Expected load: 20 × 20 × 2 = 800 at 0.15 gives 120, plus the column's 100 makes
                // 220; precision 1 compares after rounding to one decimal place.
                Assert.Equal(100 + 20 * 20 * 2 * 0.15, reactions.TotalLoads.Fz, 1);
                Assert.Equal(reactions.TotalLoads.Fz, reactions.Soil.Fz, 1);

                var drawing = interop.DrawContours(solverModel, model, reference, results, new ContoursDrawingParameters
                {
                    Algorithm = ContourAlgorithm.USE,
                    ColorTable = ContourColorTable.Standard,
                    SelectionType = ContourSelectionType.Service,
                    SubSelection = ContourSubSelection.Displacment,
                    Selected = 0
                });
                Assert.True(drawing.IsValid);
                // More than one distinct colour shows that the displacement varies across the mat
                // rather than being uniform.
                Assert.True(drawing.Elements.Select(e => e.Color).Distinct().Count() > 1);

                using (var image = new Bitmap(200, 200))
                using (var graphics = Graphics.FromImage(image))
                {
                    foreach (var element in drawing.Elements)
                    {
                        using (var brush = new SolidBrush(element.Color))
                        {
                            // Each model unit becomes 10 pixels, so pixel (20, 100) is model point
                            // (2, 10) and pixel (100, 100) is model point (10, 10).
                            graphics.FillPolygon(brush, element.Points.Select(p => new PointF((float)p.X * 10, (float)p.Y * 10)).ToArray());
                        }
                    }

                    // The settlement is deepest under the column, so centre and edge take other colours.
                    Assert.NotEqual(image.GetPixel(20, 100), image.GetPixel(100, 100));
                }
            });
        }

        [Fact]
        public void ContourLevelIsPlacedAtOneSpotFromEitherEndOfAFallingEdge()
        {
            var cell = new ContourDrawing.SplitEdgeContourCell(new DataPoint(0, 2), new DataPoint(2, 0), new DataPoint(0, 0), 0, 0, 10, "Top");
            // Both edge midpoints are given the level 5, halfway between the top value 10 and 0.
            cell.Setup(new DataPoint(0, 1), 5, new DataPoint(1, 0), 5);

            // Top 10, half-way 5, right 0: the level 7.5 lies half-way between the top and the middle.
            Assert.Equal(0.5, cell.InterpolateTopToRight(7.5).X, 9);
            // The same level must land at the same X whichever end of the edge the interpolation
            // starts from, compared to 9 decimal places.
            Assert.Equal(0.5, cell.InterpolateRightToTop(7.5).X, 9);
        }

        [Fact]
        public void PaletteColorRefEntriesKeepRedInTheLowByte()
        {
            // Slot 19 takes 0x0000FF, red as ToColorRef packs it.
            Assert.Equal(0x0000FF, ContourDrawing.PaletteColors.ToColorRef(ContourDrawing.PaletteColors.Colors[19]));
        }

        [Fact]
        public void PaletteGreyRampEntriesAreGreysOfRisingLevel()
        {
            // Slots 128 to 142 run from 156 to 240 in 14 steps; slot 135 is half-way.
            Assert.Equal(Color.FromArgb(255, 198, 198, 198).ToArgb(), ContourDrawing.PaletteColors.Colors[135].ToArgb());
        }

        [Fact]
        public void PaletteRampFromSlot34StartsAtFullRed()
        {
            // The channels are alpha 255, red 255, green 200, blue 128.
            Assert.Equal(Color.FromArgb(255, 255, 200, 128).ToArgb(), ContourDrawing.PaletteColors.Colors[34].ToArgb());
        }

        [Fact]
        public void ContourBandPaletteSlotsHoldTheBandColours()
        {
            // The first slot of each band's ramp, from the lowest band to the highest: the colours of the alternate table.
            var bandSlots = new[] { 153, 233, 143, 163, 173, 183, 223, 193, 213, 203 };
            // Equal compares the sequences in order, so the slot list must follow the alternate
            // table's entry order.
            Assert.Equal(new ContourDrawing.ContourTableAlternate().Entries.Select(e => e.Color.ToArgb()), bandSlots.Select(slot => ContourDrawing.PaletteColors.Colors[slot].ToArgb()));
        }

        [Fact]
        public void MatWithoutSupportIsReportedUnstable()
        {
            var model = AnalyticalModelTests.SmallMat();
            // Only the first slab definition loses its soil, so the mat is left without that
            // support.
            model.SlabDefinitions[0].Soil = null;
            Solve(model, (solved, interop, results, solverModel, reference) =>
            {
                Assert.False(solved);
                // Only the start of the warning message is matched, so any text after it is
                // allowed.
                Assert.Contains(results.FinalSolverWarnings, w => w.Message.StartsWith("Unstable structure detected."));
            });
        }

        [Fact]
        public void NodeReactionsAreInTheReactionForceUnit()
        {
            var model = AnalyticalModelTests.SmallMat();
            // Changes only the reaction force unit, through the US customary model attributes.
            model.USCustomaryModelAttributes.ReactionForce.UnitName = "PoundForce";
            Solve(model, (solved, interop, results, solverModel, reference) =>
            {
                Assert.True(solved);

                var sum = new TableSpecification { TableType = TableKind.SumOfReactions, ResultType = ResultKind.Service, CombinationIndex = 0, AffectedItem = AffectedItemKind.Node };
                Assert.True(results.Manager.LoadTable(new TableRanges(sum, 1, solverModel.Joints.Count, 1, 1)).Success);
                // The node reactions come in lbf, 1000 per kip of load carried by the soil.
                Assert.Equal(100 + 20 * 20 * 2 * 0.15, results.ServiceReactions[0].Sum(r => r.SoilFz ?? 0) / 1000, 1);
            });
        }
    }
}
