/*
 * Reads the GRID section and replaces the model's grid lines with it. Vertical lines are read
 * before horizontal ones, which matches the block order the exporter writes. Each line is
 * validated against all lines read so far, and the first failure throws with the current line
 * number. An empty result also throws. Otherwise the model's existing lines are cleared and the
 * sorted new ones are added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.LoadCombinationExport;
using FluentValidation.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Grids
{
    public sealed class GridImporter : ImportBase
    {
        private const string MainCategory = "GRID";
        private readonly GridValidator _gridValidator;

        public GridImporter(GridValidator validator)
        {
            _gridValidator = validator ?? throw new ArgumentNullException(nameof(validator));
        }

        public void Import(DataReader reader, MainStorageModel model)
        {
            reader.ReadCategory(MainCategory, true);

            List<GridLine> allGridLines = new List<GridLine>();
            CreateGridLines(allGridLines, false, reader);
            CreateGridLines(allGridLines, true, reader);

            // This check runs before the model is cleared, so a file with two zero counts leaves
            // the existing grid untouched.
            if (allGridLines.Any() == false)
            {
                throw new GenerationException();
            }
            FilterOutInvalidGridLines(model);
            SortGridLines(allGridLines);
            PopulateStorageModel(allGridLines, model);
        }

        private void CreateGridLines(List<GridLine> gridLines, bool isHorizontal, DataReader reader)
        {
            int numberOfGridLines = reader.ReadInt();

            // Spacing is the distance to the previous line in the same block, and the first line
            // is measured from 0. Locations 0, 5, 12 give spacings 0, 5, 7. The descending
            // locations 12, 5 give spacings 12, 7 because the absolute value is taken.
            double previousLocation = 0;
            if (numberOfGridLines < 0)
            {
                throw new InvalidDataException(Strings.StringLine01.FormatText(reader.CurrentLine, Strings.StringNumberOfGridLinesShouldBeGreaterThanOrEqualToZero));
            }
            reader.SkipEmptyLines();
            reader.SetSkipBlankLinesWhenReachingEOL(true);
            for (int index = 0; index < numberOfGridLines; index++)
            {
                string label = reader.ReadString();
                double location = reader.ReadDouble();
                double spacing = Math.Abs(location - previousLocation);
                reader.SkipEmptyLines();

                GridLine currentGridLine = new GridLine(location, spacing, label, isHorizontal);
                gridLines.Add(currentGridLine);

                //validation
                ValidateGridLine(gridLines, reader.CurrentLine);
                reader.SetSkipBlankLinesWhenReachingEOL(true);
                previousLocation = location;
            }
        }
        private void ValidateGridLine(List<GridLine> gridLines, int lineNumber)
        {
            // The whole accumulated list is validated, including the block read earlier, so rules
            // that compare lines see every line read so far.
            ValidationResult validationResult = _gridValidator.Validate(gridLines);
            if (validationResult.IsValid == false)
            {
                ValidationFailure firstError = validationResult.Errors.First();
                throw new InvalidDataException(Strings.StringLine01.FormatText(lineNumber, firstError));
            }
        }

        private void FilterOutInvalidGridLines(MainStorageModel model)
        {
            // This only clears the model's lines. It runs after all input has been read and
            // validated, so a failure during reading keeps the old grid.
            model.GridLines.Clear();
        }

        private void SortGridLines(List<GridLine> gridLines)
        {
            // The resulting order is horizontal lines by ascending location, then vertical lines
            // by ascending location, which is the reverse of the read order.
            List<GridLine> horizontals = gridLines.Where(g => g.IsHorizontal).OrderBy(g => g.Location).ToList();
            List<GridLine> verticals = gridLines.Where(g => g.IsHorizontal == false).OrderBy(g => g.Location).ToList();
            gridLines.Clear();
            gridLines.AddRange(horizontals);
            gridLines.AddRange(verticals);
        }

        private void PopulateStorageModel(List<GridLine> gridLines, MainStorageModel model)
        {
            model.GridLines.AddRange(gridLines);
        }
    }
}
