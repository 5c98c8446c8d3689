/*
 * Tests the grid-lines file through GridFacade with three cases: a round trip from one model into
 * another, a file that repeats a label in one direction, and a file holding no grid lines. After a
 * successful import the target's earlier line "old" is gone. After a rejected import the target
 * keeps it.
 */
using System;
using System.IO;
using System.Linq;
using GridFileFacade;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using Xunit;

namespace ImportExport.Tests
{
    public class GridFileTests
    {
        [Fact]
        public void GridLinesFileIsWrittenAndReadBack()
        {
            var model = TestModels.WithLoadCases();
            model.GridLines.Add(new GridLine(0, 0, "A", false));
            model.GridLines.Add(new GridLine(5.5, 5.5, "B 2", false));
            // An empty label on a horizontal line, to check that a blank label survives the round
            // trip.
            model.GridLines.Add(new GridLine(2, 2, "", true));
            string path = TestModels.TempFile();
            Assert.True(GridFacade.ExportGridsFile(model, path).Success);

            var target = TestModels.WithLoadCases();
            target.GridLines.Add(new GridLine(9, 9, "old", false));
            var result = GridFacade.ImportGridsFile(target, path);

            Assert.True(result.Success, result.Error?.ToString());
            // Each line is formatted as label|location|horizontal|spacing with invariant culture,
            // so 5.5 prints with a dot on any machine. The empty label shows as a leading bar.
            Assert.Equal(new[] { "|2|True|2", "A|0|False|0", "B 2|5.5|False|5.5" },
                target.GridLines.Select(g => FormattableString.Invariant($"{g.Label}|{g.Location}|{g.IsHorizontal}|{g.Spacing}")));
        }

        [Fact]
        public void DuplicateLabelInOneDirectionIsRejectedAndGridKept()
        {
            var target = TestModels.WithLoadCases();
            target.GridLines.Add(new GridLine(9, 9, "old", false));

            // The file repeats label A within one section. The import is expected to fail with
            // InvalidDataException and to leave the target's grid as it was.
            var result = GridFacade.ImportGridsFile(target, TestModels.TempFile("GRID\n2\n\nA\n0\n\nA\n3\n\n1\n\nA\n0\n"));

            Assert.IsType<InvalidDataException>(result.Error);
            Assert.Equal("old", Assert.Single(target.GridLines).Label);
        }

        [Fact]
        public void FileWithoutGridLinesHasNothingToImport()
        {
            // Zero counts give no lines. The result is not a success, yet it flags nothing to
            // import rather than an error.
            var result = GridFacade.ImportGridsFile(TestModels.WithLoadCases(), TestModels.TempFile("GRID\n0\n0\n"));

            Assert.False(result.Success);
            Assert.True(result.HasFoundNothingToImport);
        }
    }
}
