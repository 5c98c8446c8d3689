/*
 * Writes the element moment envelope table for either the top or the bottom face. One constructor
 * flag picks both the table kind in the specification and the result collection read, so the two
 * cannot disagree. Write builds an eleven-column table and then calls WriteHeader and WriteData.
 * WriteHeader writes a label row and a unit row. WriteData walks the envelope items, keeps those
 * whose block passes the element range check, turns each through FormatValues into a
 * MomentEnvelopeRow of display strings, and writes its eleven cells in header order.
 */
using Reports.TableWriting;
using System;
using Aspose.Words;
using Model;
using ReportFormatting;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Documents;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.Formatters;

namespace App.ReportingTables
{
	internal sealed class ElementMomentEnvelopeTable : SpecificationTableBase
	{
		/// <summary>
		/// Read by the constructor to choose the table kind and by WriteData to choose between the
		/// top and bottom moment envelopes.
		/// </summary>
		private readonly bool _isTopMoment;

		private readonly TableSpecification _specification;

		public ElementMomentEnvelopeTable(MatsReportingModel model, bool isTopMoment) : base(model)
		{
			_isTopMoment = isTopMoment;
			// Built once here and returned unchanged by Specification.
			_specification = new TableSpecification
			{
				TableType = (_isTopMoment ? TableKind.TopElemArmSum : TableKind.BottomElemArmSum),
				AffectedItem = AffectedItemKind.Elements,
				CombinationIndex = -1,
				ResultType = ResultKind.LimitState
			};
		}

		public override TableSpecification Specification => _specification;

		public override void Write(ITableWriterFactory wordDocument)
		{
			// Eleven weights, one per cell written in each row. Element, node and direction get
			// half the weight of each load-combination and value column.
			var weights = new ColumnWidths(new double[] { 1.0, 1.0, 1.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0, 2.0 });
			using var table = wordDocument.Create(2, weights.Normalize());
			WriteHeader(table);
			WriteData(table);
		}

		private void WriteHeader(ITableWriter wordTable)
		{
			// The moment symbol heads the six moment-per-length columns and the angle symbol heads
			// only the Angle column; the first four unit cells stay empty.
			string format = GetUnitSymbol(Units.InternalForceIntensityMomentPerLength);
			string format2 = GetUnitSymbol(Units.GeometryAngle);
			wordTable.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
			wordTable.WriteCells(Strings.StringElem, Strings.StringNode, Strings.StringDir, Strings.StringLdComb, Strings.StringMxx, Strings.StringMyy, Strings.StringMxy, Strings.StringMr1, Strings.StringMr2, Strings.StringAngle, Strings.StringMuxuy);
			wordTable.WriteCells(string.Empty, string.Empty, string.Empty, string.Empty, format, format, format, format, format, format2, format);
		}

		private void WriteData(ITableWriter wordTable)
		{
			var data = (_isTopMoment ? Model.Results.ElementTopMomentEnvelopes : Model.Results.ElementBottomMomentEnvelopes);
			IUnitValueFormatter momentFormatter = Units.InternalForceIntensityMomentPerLength.DefaultUnit.UnitValueFormatter;
			IUnitValueFormatter angleFormatter = Units.GeometryAngle.DefaultUnit.UnitValueFormatter;
			wordTable.AlignColumns(ParagraphAlignment.Right, Array.Empty<int>());
			for (int i = 0; i < data.Count; i++)
			{
				// Items come in blocks of ItemsPerRow, and the first item of a block decides the
				// range check for the whole block. With ItemsPerRow = 4 and i = 6, 6 / 4 = 1 by
				// integer division, times 4 gives index 4, so items 4 to 7 are kept or dropped
				// together. A null element counts as 0.
				int row = data[i / data.ItemsPerRow * data.ItemsPerRow].Element ?? 0;
				if (IsInElementRange(wordTable, row))
				{
					MomentDemand val = data[i];
					MomentEnvelopeRow values = FormatValues(val, momentFormatter, angleFormatter);
					wordTable.WriteCells(values.Element, values.Node, values.Direction, values.LdComb, values.Mxx, values.Myy, values.Mxy, values.Mr1, values.Mr2, values.Angle, values.Muxuy);
				}
			}
		}

		/// <summary>
		/// A missing numeric value becomes the localized hyphen. Missing element or node numbers
		/// become an empty string, and an empty load combination becomes the hyphen. Angle uses the
		/// angle formatter, every other value uses the moment formatter, and Dir is passed through
		/// as is.
		/// </summary>
		private MomentEnvelopeRow FormatValues(MomentDemand item, IUnitValueFormatter intForceFormatter, IUnitValueFormatter geomAngleFormatter)
		{
			string hyphen = Strings.StringHyphen;
			return new MomentEnvelopeRow
			{
				Element = item.Element?.ToString() ?? string.Empty,
				Node = item.Node?.ToString() ?? string.Empty,
				Direction = item.Dir,
				LdComb = string.IsNullOrEmpty(item.LdComb) ? hyphen : item.LdComb,
				Mxx = item.Mxx.HasValue ? intForceFormatter.CreateDisplayValue(item.Mxx.Value) : hyphen,
				Myy = item.Myy.HasValue ? intForceFormatter.CreateDisplayValue(item.Myy.Value) : hyphen,
				Mxy = item.Mxy.HasValue ? intForceFormatter.CreateDisplayValue(item.Mxy.Value) : hyphen,
				Mr1 = item.Mr1.HasValue ? intForceFormatter.CreateDisplayValue(item.Mr1.Value) : hyphen,
				Mr2 = item.Mr2.HasValue ? intForceFormatter.CreateDisplayValue(item.Mr2.Value) : hyphen,
				Angle = item.Angle.HasValue ? geomAngleFormatter.CreateDisplayValue(item.Angle.Value) : hyphen,
				Muxuy = item.Muxuy.HasValue ? intForceFormatter.CreateDisplayValue(item.Muxuy.Value) : hyphen
			};
		}

		/// <summary>
		/// Holds the display strings for one data row, one field per column.
		/// </summary>
		private sealed class MomentEnvelopeRow
		{
			public string Element;

			public string Node;

			public string Direction;

			public string LdComb;

			public string Mxx;

			public string Myy;

			public string Mxy;

			public string Mr1;

			public string Mr2;

			public string Angle;

			public string Muxuy;
		}
	}
}
