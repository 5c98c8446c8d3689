/*
 * Writes the load combination rows of a report, one row per combination: its label, then one cell
 * for each load case letter A to Z, grouped into four spans with an empty cell between spans. Each
 * letter cell shows the combination's coefficient for that case followed by the letter when the
 * model has that load case code, and "-" otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Reports.TableWriting;
using ReportFormatting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls;

namespace CombinationTables
{
	internal sealed class LoadCombinationTable : NumberFormatter
	{
		internal static IReadOnlyList<Tuple<char, char>> Spans
		{
			get
			{
				return LoadCombinationTable.spans;
			}
		}

		public void Write(ITableWriter writer, MatsReportingModel model, IList<LoadCombinationDefinition> combinations)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}
			if (combinations == null)
			{
				throw new ArgumentNullException("combinations");
			}
			// Each combination yields 30 cells: 1 label, 26 letter cells (7 + 7 + 7 + 5) and 3
			// empty separators before the spans starting at H, O and V.
			foreach (LoadCombinationDefinition loadCombinationDefinition in combinations)
			{
				writer.AppendCells(new string[]
				{
					LabelExtensions.TruncatedText(loadCombinationDefinition)
				});
				foreach (Tuple<char, char> tuple in LoadCombinationTable.Spans)
				{
					if (tuple != LoadCombinationTable.Spans.First<Tuple<char, char>>())
					{
						writer.AppendCells(new string[]
						{
							string.Empty
						});
					}
					bool flag = tuple == LoadCombinationTable.Spans.Last<Tuple<char, char>>();
					for (char c = tuple.Item1; c <= tuple.Item2; c += '\u0001')
					{
						bool flag2 = model.HasLoadCaseCode(c);
						string letter = c.ToString(CultureInfo.InvariantCulture);
						// Case letters match ignoring case, and only the first matching
						// coefficient is used.
						LoadCaseCoefficient loadCaseCoefficient = loadCombinationDefinition.LoadCaseCoefficients.FirstOrDefault((LoadCaseCoefficient x) => string.Equals(x.LoadCase, letter, StringComparison.OrdinalIgnoreCase));
						CellWriter.AppendConditional(writer, flag2, Format(loadCaseCoefficient?.Coefficient, NativeNumberFormat.F9_4) + " " + letter, "-");
					}
					if (flag)
					{
						writer.EndSpannedRow();
					}
				}
				if (loadCombinationDefinition != combinations.Last<LoadCombinationDefinition>())
				{
					writer.EndHeaderRow();
				}
			}
		}

		/// <summary>
		/// Write compares each entry by reference with the first and last entries of this list, to
		/// skip the separator before the first span and to end the row after the last.
		/// </summary>
		private static readonly IReadOnlyList<Tuple<char, char>> spans = new List<Tuple<char, char>>
		{
			new Tuple<char, char>('A', 'G'),
			new Tuple<char, char>('H', 'N'),
			new Tuple<char, char>('O', 'U'),
			new Tuple<char, char>('V', 'Z')
		};
	}
}
