/*
 * Tests the load-combination file through LoadCombinationFacade. It covers writing and reading
 * back service and ultimate combinations, a malformed coefficient, and coefficients beyond the
 * defined load cases. Describe turns a combination into its label followed by each case name
 * joined to its coefficient, printed with invariant culture. The assertions compare lists of those
 * strings.
 */
using System.Globalization;
using System.Linq;
using App.LoadCombinationExport;
using LoadCombinationFileFacade;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using Xunit;

namespace ImportExport.Tests
{
    public class LoadCombinationFileTests
    {
        [Fact]
        public void LoadCombinationsFileIsWrittenAndReadBack()
        {
            var model = TestModels.WithLoadCases();
            model.ServiceLoadCombinationDefinitions.Add(TestModels.Combination("S1", LoadCombinationLevel.Service, 1, 1));
            // The label contains a space, so the round trip must keep "U 1" whole.
            model.UltimateLoadCombinationDefinitions.Add(TestModels.Combination("U 1", LoadCombinationLevel.Ultimate, 1.2, 1.6));
            model.UltimateLoadCombinationDefinitions.Add(TestModels.Combination("U2", LoadCombinationLevel.Ultimate, 1.4, 0));
            string path = TestModels.TempFile();
            Assert.True(LoadCombinationFacade.ExportCombinationsFile(model, path).Success);

            var target = TestModels.WithLoadCases();
            // Self weight is switched off on case A before the import. The assertion afterwards
            // expects the import to switch it on again.
            target.LoadCaseDefinitions[0].IsSelfWeightIncluded = false;
            var result = LoadCombinationFacade.ImportCombinationsFile(target, path);

            Assert.True(result.Success, result.Error?.ToString());
            Assert.True(target.LoadCaseDefinitions[0].IsSelfWeightIncluded);
            Assert.Equal(new[] { "S1 A1 B1" }, target.ServiceLoadCombinationDefinitions.Select(Describe));
            Assert.Equal(new[] { "U 1 A1.2 B1.6", "U2 A1.4 B0" }, target.UltimateLoadCombinationDefinitions.Select(Describe));
        }

        [Fact]
        public void MalformedCoefficientIsReportedAsParseExceptionAtItsLine()
        {
            var target = TestModels.WithLoadCases();

            // The bad value x is on the file's fourth line, which is the line number the
            // ParseException is expected to carry. No service combination is kept.
            var result = LoadCombinationFacade.ImportCombinationsFile(target, TestModels.TempFile("COMBINATIONS\n0\n1\nS1 1.0 x\n1\nU1 1.2 1.6\n"));

            var error = Assert.IsType<ParseException>(result.Error);
            Assert.Equal(4, error.LineNumber);
            Assert.Empty(target.ServiceLoadCombinationDefinitions);
        }

        [Fact]
        public void ExtraCoefficientsCreateLoadCasesAndMissingLevelFindsNothing()
        {
            var target = TestModels.WithLoadCases();
            // Three coefficients against two defined cases. A case C is expected to be appended,
            // and U1 gets 1.2, 1.6 and 1 for A, B and C.
            var result = LoadCombinationFacade.ImportCombinationsFile(target, TestModels.TempFile("COMBINATIONS\n0\n1\nS1 1 1 0.5\n1\nU1 1.2 1.6 1\n"));
            Assert.True(result.Success, result.Error?.ToString());
            Assert.Equal("C", target.LoadCaseDefinitions.Last().Case);
            Assert.Equal("U1 A1.2 B1.6 C1", Describe(target.UltimateLoadCombinationDefinitions.Single()));

            // The ultimate section holds zero combinations here. The test expects that to count as
            // nothing to import, even though a service line is present.
            var empty = LoadCombinationFacade.ImportCombinationsFile(TestModels.WithLoadCases(), TestModels.TempFile("COMBINATIONS\n0\n1\nS1 1 1\n0\n"));
            Assert.True(empty.HasFoundNothingToImport);
        }

        /// <summary>
        /// For example, U2 with A 1.4 and B 0 becomes "U2 A1.4 B0".
        /// </summary>
        private static string Describe(LoadCombinationDefinition combination) =>
            combination.Label + " " + string.Join(" ", combination.LoadCaseCoefficients.Select(c => c.LoadCase + c.Coefficient.ToString(CultureInfo.InvariantCulture)));
    }
}
