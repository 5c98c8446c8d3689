/*
 * Tests the load transfer file. ExportLoads writes a model with two nodes, only the first carrying
 * loads, to a temporary file that the import tests read into other models. The tests cover
 * importing onto matching load cases, replacing different load cases along with the combinations
 * that use them, and rejecting a load on an unknown point. The last test covers merging nearby
 * nodes with PointLoadMerger.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using LoadTransfer;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Loads;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;
using Xunit;

namespace ImportExport.Tests
{
    public class LoadTransferTests
    {
        private static string ExportLoads()
        {
            var model = TestModels.WithLoadCases();
            var node = new Node(new Point(1, 2), NodeType.Free) { Id = 1 };
            node.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "A", Pz = 10 });
            node.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "B", Pz = 5, Mx = 1.5 });
            model.Nodes.Add(node);
            // Node 2 carries no loads. The import is expected to bring in only node 1.
            model.Nodes.Add(new Node(new Point(3, 3), NodeType.Free) { Id = 2 });
            string path = TestModels.TempFile();
            Assert.True(LoadTransferService.ExportLoads(model, path).Success);
            return path;
        }

        [Fact]
        public void LoadsAreImportedOntoMatchingLoadCases()
        {
            var target = TestModels.WithLoadCases();
            // Turned off here so that the later assertion shows the import switching self weight
            // back on.
            target.LoadCaseDefinitions[0].IsSelfWeightIncluded = false;

            var result = LoadTransferService.ImportLoads(target, ExportLoads());

            Assert.True(result.Success, result.Error?.ToString());
            // The file's cases match the target's A and B, so LoadCaseDefinitionsChanged is
            // expected to stay false.
            Assert.False(result.LoadCaseDefinitionsChanged);
            Assert.True(target.LoadCaseDefinitions[0].IsSelfWeightIncluded);
            Node node = Assert.Single(target.Nodes);
            Assert.Equal(1, node.Id);
            Assert.Equal(new[] { 1d, 2d }, new[] { node.Location.X, node.Location.Y });
            // Each load is printed as case, Pz, Mx and My. My was never set, so it reads 0.
            Assert.Equal(new[] { "A 10 0 0", "B 5 1.5 0" },
                node.ConcentratedLoads.Select(l => string.Join(" ", l.LoadCase, l.Pz.ToString(CultureInfo.InvariantCulture), l.Mx.ToString(CultureInfo.InvariantCulture), l.My.ToString(CultureInfo.InvariantCulture))));
        }

        [Fact]
        public void OtherLoadCasesAreReplacedAndCombinationsFollowThem()
        {
            // The target holds only case A, typed Others and labelled Old, and U1 uses A alone.
            // After the import the cases are expected to be the file's A (Dead, DL) and B (Live,
            // LL), and U1 is expected to gain a coefficient for B.
            var target = TestModels.WithLoadCases(withCases: false);
            target.LoadCaseDefinitions.Add(new LoadCaseDefinition("A", "Old", false, LoadCaseType.Others));
            target.UltimateLoadCombinationDefinitions.Add(new LoadCombinationDefinition("U1", LoadCombinationLevel.Ultimate,
                new System.Collections.Generic.List<LoadCaseCoefficient> { new LoadCaseCoefficient("A", 1.4) }));

            var result = LoadTransferService.ImportLoads(target, ExportLoads());

            Assert.True(result.LoadCaseDefinitionsChanged);
            Assert.Equal(new[] { "A Dead DL", "B Live LL" }, target.LoadCaseDefinitions.Select(c => $"{c.Case} {c.LoadCaseType} {c.Label}"));
            Assert.Equal(new[] { "A", "B" }, target.UltimateLoadCombinationDefinitions[0].LoadCaseCoefficients.Select(c => c.LoadCase));
        }

        [Fact]
        public void LoadOnUnknownPointIsRejected()
        {
            var target = TestModels.WithLoadCases();

            // The file's load names a point that its POINTS section does not define. The import is
            // expected to fail with InvalidDataException and to add no nodes.
            var result = LoadTransferService.ImportLoads(target, TestModels.TempFile("LOADCASES\n0\nDead DL\n\nPOINTS\n1 0 0\n\nLOADS\n2 DL 1 0 0\n"));

            Assert.IsType<InvalidDataException>(result.Error);
            Assert.Empty(target.Nodes);
        }

        [Fact]
        public void NodeNearTwoMergedNodesAddsItsLoadOnlyOnce()
        {
            // Three nodes at x = 0, 1.5 and 0.9, each with Pz 1 in case A.
            var nodes = new[] { new Point(0, 0), new Point(1.5, 0), new Point(0.9, 0) }.Select(p =>
            {
                var node = new Node(p, NodeType.Free);
                node.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "A", Pz = 1 });
                return node;
            }).ToList();

            // The node at 0.9 lies 0.9 from the first node and 0.6 from the second, and those two
            // are 1.5 apart. The expected Pz values 2 and 1 mean its load is added to one merged
            // node only.
            var merged = new PointLoadMerger(1).MergeConcentratedLoads(nodes);

            Assert.Equal(new[] { 2d, 1d }, merged.Select(n => n.ConcentratedLoads.Single().Pz));
        }
    }
}
