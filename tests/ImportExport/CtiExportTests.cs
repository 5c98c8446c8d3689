/*
 * Checks the CTI design export of columns. A model with load cases A and B, one rectangular column
 * definition and two nodes goes through SolverContextFactory, and the test inspects the exported
 * column file, the warnings and the piles. The node labelled "missing" has no column definition,
 * and the test expects one warning and one column file. Duplicate-load elimination is switched on,
 * and the factored-load block is expected to list only two of the three ultimate combinations.
 */
using System.Linq;
using CtiExport;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.CTI;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using Xunit;

namespace ImportExport.Tests
{
    public class CtiExportTests
    {
        [Fact]
        public void ColumnIsExportedWithItsFactoredLoads()
        {
            var model = TestModels.WithLoadCases();
            model.ModelInfo.DesignCode = DesignCodeId.ACI31814;
            model.ColumnDefinitions.Add(new ColumnDefinition("C1", ColumnType.Rectangle, 400, 500, false));
            var node = new Node(new Point(0, 0), NodeType.Free) { Id = 7, ColumnLabel = "C1" };
            node.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "A", Pz = 100 });
            node.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "B", Pz = 50, Mx = 10 });
            model.Nodes.Add(node);
            model.Nodes.Add(new Node(new Point(1, 0), NodeType.Free) { Id = 8, ColumnLabel = "missing" });
            // U1 gives Pz 1.2*100 + 1.6*50 = 200 and Mx 1.6*10 = 16. U2 gives Pz 1.4*100 + 0*50 =
            // 140 and Mx 0. U3 repeats U1's factors and so its loads, which is why only two rows
            // follow the count 2.
            model.UltimateLoadCombinationDefinitions.Add(TestModels.Combination("U1", LoadCombinationLevel.Ultimate, 1.2, 1.6));
            model.UltimateLoadCombinationDefinitions.Add(TestModels.Combination("U2", LoadCombinationLevel.Ultimate, 1.4, 0));
            model.UltimateLoadCombinationDefinitions.Add(TestModels.Combination("U3", LoadCombinationLevel.Ultimate, 1.2, 1.6));
            var settings = new RebarDesignSettings
            {
                FileName = "Mat1.mats", ExportType = CtiRunOption.Design, AreColumnsChecked = true, IsEliminateDuplicationLoadsChecked = true,
                Fc = 20, Fy = 420, ClearCover = 40, MinNoOfBars = 4, MaxNoOfBars = 12, MinBarSizeIndex = 1, MaxBarSizeIndex = 3,
                BarSetIndex = (int)BarSetGroup.PREN10080
            };

            ElementCollections result = new SolverContextFactory(model, null, null, null).Create(settings).Export();

            Assert.Empty(result.Piles);
            Assert.Single(result.Warnings);
            TextFileContent file = Assert.Single(result.Columns);
            // The file name is expected to carry node id 7, not the column label C1.
            Assert.Equal("_C7", file.FileName);
            Assert.Contains("Width = 400", file.FileLines);
            Assert.Contains("Beta1 = 0.85", file.FileLines);
            Assert.Contains("BarSize = #8,#12", file.FileLines);
            // Takes every line after the "[Factored Loads]" header: the row count, then one line
            // per combination with its label and factored values.
            Assert.Equal(new[] { "2", "U1,200,16,0", "U2,140,0,0" }, file.FileLines.SkipWhile(l => l != "[Factored Loads]").Skip(1));
        }
    }
}
