/*
 * Names grid lines and decides which are drawn darker. GetNextGridLabel collects the labels that
 * fit the format of the requested line type, takes their largest number plus one, or 1 when none
 * fit, and formats that index: spreadsheet-column letters for horizontal lines, a decimal number
 * for vertical ones and a letter sequence over characters from code 945 upward for diagonal ones.
 * The two private Greek-letter helpers convert between such labels and numbers in base 25.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Model
{
    public static class GridLinesHelper
    {
        #region Static Properties

        /// <summary>
        /// Every fifth grid line index is darker; IsGridLineDarker and DarkerGridLinesStep both
        /// read this value.
        /// </summary>
        private const Int32 ConstDarkerGridLineStep = 5;

        /// <summary>
        /// Returns step for the darker grid lines.
        /// </summary>
        public static Int32 DarkerGridLinesStep
        {
            get
            {
                return ConstDarkerGridLineStep;
            }
        }

        #endregion Static Properties

        /// <summary>
        /// Gets next grid label for specified grid type of grid line.
        /// </summary>
        /// <param name="existingLabels">List of existing labels in the model.</param>
        /// <param name="gridLineType">Type of grid line to get next label for.</param>
        /// <returns>Next available grid line label.</returns>
        public static String GetNextGridLabel(IList<String> existingLabels, GridLineType gridLineType)
        {
            ValidationHelper.IsNotNull(existingLabels, "existingLabels", Component.GUI, "{66BEC6A9-745E-422B-A543-694B1C9067C3}");

            var indexOfGrid = MyGetIndexToUseForGrid(existingLabels, gridLineType);
            // Example: for existing labels "1", "4" and "B" and a vertical line, only "1" and "4"
            // parse as numbers, so the index is 5 and the label is "5".
            switch (gridLineType)
            {
                case GridLineType.Horizontal:
                    return UniquenessHelper.GetLabelFormattedLikeExcelColumn(indexOfGrid);

                case GridLineType.Vertical:
                    return indexOfGrid.ToString(CultureInfo.InvariantCulture);

                case GridLineType.Diagonal:
                    return MyGetLabelFormattedLikeExcelColumnWithGreekLetters(indexOfGrid);
            }

            // Any GridLineType value other than the three handled ones gives null.
            return null;
        }

        /// <summary>
        /// Gets the unique label in the format: prefix_number. If the label is already unique, then it
        /// is returned without adding the prefix.
        /// </summary>
        /// <param name="existingLabels">Collection of already existing labels.</param>
        /// <param name="prefix">Prefix to add to the <paramref name="newLabel"/> if it is not unique.</param>
        /// <param name="newLabel">Label to check for uniqueness.</param>
        /// <returns>Unique label.</returns>
        public static String GetGridLabel(IList<String> existingLabels, String newLabel, String prefix)
        {
            return UniquenessHelper.GetUniqueCode(existingLabels, newLabel, prefix);
        }

        public static Boolean IsGridLineDarker(Int32 indexOfGridLine)
        {
            // Indices 0, 5, 10 and -5 give true; 1 to 4 give false.
            return indexOfGridLine % ConstDarkerGridLineStep == 0;
        }

        private static Int32 MyGetIndexToUseForGrid(IList<String> existingLabels, GridLineType gridLineType)
        {
            var listOfExistingIndices = new List<Int32>();
            if (gridLineType == GridLineType.Horizontal)
            {
                foreach (var label in existingLabels)
                {
                    // Only labels made wholly of upper-case characters are read as column-style
                    // labels; others, such as numeric vertical labels, are ignored.
                    if (label.ToCharArray().All(x => char.IsUpper(x)))
                    {
                        listOfExistingIndices.Add(UniquenessHelper.GetNumberFromLabelFormattedLikeExcelColumn(label));
                    }
                }
            }
            else if (gridLineType == GridLineType.Vertical)
            {
                foreach (var label in existingLabels)
                {
                    var indexFromLabel = 0;
                    // TryParse with the default integer style also accepts a sign and surrounding
                    // white space, so labels such as "-2" or " 7" are counted.
                    Boolean isNumber = Int32.TryParse(label, out indexFromLabel);
                    if (isNumber)
                    {
                        listOfExistingIndices.Add(indexFromLabel);
                    }
                }
            }
            else if (gridLineType == GridLineType.Diagonal)
            {
                foreach (var label in existingLabels)
                {
                    if (label.ToCharArray().All(x => x.IsGreekLowerLetter()))
                    {
                        listOfExistingIndices.Add(MyGetNumberFromLabelFormattedLikeExcelColumnWithGreekLetters(label));
                    }
                }
            }

            // Gaps are not reused: existing indices 1 and 3 give 4, not 2.
            if (listOfExistingIndices.Any())
            {
                return listOfExistingIndices.Max() + 1;
            }

            return 1;
        }

        private static String MyGetLabelFormattedLikeExcelColumnWithGreekLetters(Int32 number)
        {
            var currentNumber = number;
            var label = String.Empty;
            while (currentNumber > 0)
            {
                // Each step takes a base-25 digit from 0 to 24 from the 1-based number, as with
                // spreadsheet columns; 26 gives digit 0, then (26 - 0) / 25 = 1 gives digit 0
                // again, so the label is two characters of code 945.
                var currentMod = (currentNumber - 1) % 25;
                // Digit 17 is moved to 18, so the character at 945 + 17 never appears in a label.
                if (currentMod == 17)
                {
                    currentMod++;
                }

                label = Convert.ToChar(945 + currentMod) + label;
                currentNumber = (currentNumber - currentMod) / 25;
            }

            return label;
        }

        private static Int32 MyGetNumberFromLabelFormattedLikeExcelColumnWithGreekLetters(String label)
        {
            var firstSymbol = 945;
            var symbolMultiplicator = 25;

            var number = 0;
            var scale = 1;
            // Reads the label right to left, adding (character code - 944) times a scale that
            // grows by 25 per position; two characters of code 945 give 1 + 25 = 26. Characters
            // are not checked here; only the caller's filter limits them.
            for (var labelPos = label.Length - 1; labelPos >= 0; labelPos--)
            {
                number += (label[labelPos] - firstSymbol + 1) * scale;
                scale *= symbolMultiplicator;
            }

            return number;
        }
    }
}
