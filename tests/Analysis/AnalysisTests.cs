using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using App.ModelMapping;
using Io;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow;
using ResultTables;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace Analysis
{
    public class AnalysisTests
    {
        /// <summary>A 20 ft square slab of the default US model with a 100 kip column load at (at, at), its centre by default.</summary>
        private static MainStorageModel SmallMat(double at = 10)
        {
            var model = ModelFactory.Create(UnitSystem.USCustomary, DesignCodeId.ACI31814);
            var outline = new[] { new Point(0, 0), new Point(20, 0), new Point(20, 20), new Point(0, 20) };
            model.Shapes.Add(new Shape(new[] { new PolygonGeometry(outline, false) }, "Slab1", null) { SlabId = 1 });
            var column = new Node(new Point(at, at), NodeType.Free);
            column.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "A", Pz = 100 });
            model.Nodes.Add(column);
            return model;
        }

        [Fact]
        public void AnalyticalModelCoversTheSlabAndPassesValidation()
        {
            var model = SmallMat();
            var analytical = ModelSolver.CalculateAnalyticalModel(model, DefaultCancellationToken.None);

            Assert.True(analytical.NumberOfElements > 1);
            Assert.Equal(400, analytical.Elements.Where(e => e?.ModelShape != null).Sum(e => e.Width * e.Height), 6);
            Assert.NotNull(analytical.FindJointIdForNode(model.Nodes[0]));
            Assert.True(new AnalyticalModelValidator(model).Validate(analytical).IsValid);
        }

        [Fact]
        public void LoadedNodeOutsideTheSlabIsRefused()
        {
            var model = SmallMat(at: 30);
            var analytical = ModelSolver.CalculateAnalyticalModel(model, DefaultCancellationToken.None);

            var result = new AnalyticalModelValidator(model).Validate(analytical);

            Assert.False(result.IsValid);
            Assert.Contains(result.Errors, e => e.ErrorMessage.Contains(MeldaZa.CoreAssets.Localizer.Strings.StringNodeSWithAssignedPropertiesExistOutsideTheSlab));
        }

        /// <summary>
        /// Writes the solver input of the model, runs the solver stand-in through SolverProcessRunner as the
        /// program does (FemAnalyzer64/symeVo.exe under the current directory) and reads the results.
        /// </summary>
        private static void Solve(MainStorageModel model, Action<bool, SolverInterop, SolverResultsModel, AnalyticalModel, MainStorageModel> check)
        {
            string folder = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "FemAnalyzer64"));
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(AnalysisTests).Assembly.Location), "symeVo.exe"), Path.Combine(folder, "FemAnalyzer64", "symeVo.exe"));
            string projectPath = Path.Combine(folder, "mat.mats");
            string previous = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                ModelSolver.PrepareStorageModel(model, out var reference, out var modelUnit, out var solverUnit);
                var analytical = ModelSolver.CalculateAnalyticalModel(model, DefaultCancellationToken.None);
                var solverModel = new AnalyticalModelUnitsConverter(modelUnit, solverUnit).Convert(analytical);
                string input = ModelSolver.PrepareSolverInput(projectPath, reference, model, solverModel, CancellationToken.None);

                var runner = new SolverProcessRunner(input, CancellationToken.None, false);
                string messages = string.Empty;
                runner.MessageReceived += (sender, line) => messages += line + "\n";
                runner.RunSolver();
                Assert.Contains("Solution completed", messages);

                var interop = new SolverInterop(SolverFileProvider.FromPath(null, projectPath));
                var results = new SolverResultsModel();
                check(interop.Solve(solverModel, model, reference, results, true), interop, results, solverModel, reference);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void SolverRunIsReadBackAndContoursDrawToAnImage()
        {
            var model = SmallMat();
            Solve(model, (solved, interop, results, solverModel, reference) =>
            {
                Assert.True(solved);

                // Equilibrium: the soil carries the column load and the self weight of the 2 ft slab.
                var sum = new TableSpecification { TableType = TableKind.SumOfReactions, ResultType = ResultKind.Service, CombinationIndex = 0, AffectedItem = AffectedItemKind.Node };
                Assert.True(results.Manager.LoadTable(new TableRanges(sum, 1, solverModel.Joints.Count, 1, 1)).Success);
                var reactions = results.ServiceSumOfReactions[0].Single();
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
                Assert.True(drawing.Elements.Select(e => e.Color).Distinct().Count() > 1);

                using (var image = new Bitmap(200, 200))
                using (var graphics = Graphics.FromImage(image))
                {
                    foreach (var element in drawing.Elements)
                    {
                        using (var brush = new SolidBrush(element.Color))
                        {
                            graphics.FillPolygon(brush, element.Points.Select(p => new PointF((float)p.X * 10, (float)p.Y * 10)).ToArray());
                        }
                    }

                    // The settlement is deepest under the column, so centre and edge take other colours.
                    Assert.NotEqual(image.GetPixel(20, 100), image.GetPixel(100, 100));
                }
            });
        }

        [Fact]
        public void MatWithoutSupportIsReportedUnstable()
        {
            var model = SmallMat();
            model.SlabDefinitions[0].Soil = null;
            Solve(model, (solved, interop, results, solverModel, reference) =>
            {
                Assert.False(solved);
                Assert.Contains(results.FinalSolverWarnings, w => w.Message.StartsWith("Unstable structure detected."));
            });
        }
    }
}
