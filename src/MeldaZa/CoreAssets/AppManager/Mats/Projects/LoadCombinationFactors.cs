/*
 * Holds a labelled load combination as a map from load case type to factor, plus a set of primary
 * load case types. Factors are set one at a time or through the internal constructor, and are read
 * back by type. ToString renders them in a fixed D, L, S, W, E, H order. LoadCombinationParser
 * compares its input against that rendering, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.Projects
{
	public sealed class LoadCombinationFactors
	{
		public LoadCombinationFactors(string label)
		{
			this.label = label;
			this.primaryLoadCaseTypes = new ReadOnlyHashSet<LoadCaseType>();
		}

		/// <summary>
		/// Add skips zero-valued entries, so they leave no key and are never printed.
		/// </summary>
		internal LoadCombinationFactors(string label, LoadCaseEntry factor1, LoadCaseEntry factor2, LoadCaseEntry factor3, LoadCaseEntry factor4, LoadCaseEntry factor5, params LoadCaseType[] primaryTypes)
		{
			this.label = label;
			this.primaryLoadCaseTypes = new ReadOnlyHashSet<LoadCaseType>(primaryTypes);
			this.Add(factor1);
			this.Add(factor2);
			this.Add(factor3);
			this.Add(factor4);
			this.Add(factor5);
		}

		/// <summary>
		/// Builds a new list from the keys on each call.
		/// </summary>
		public IReadOnlyList<LoadCaseType> CaseTypes { get { return factors.Keys.ToList(); } }

		public IReadOnlyHashSet<LoadCaseType> PrimaryLoadCaseTypes { get { return primaryLoadCaseTypes; } }

		public string Label { get { return label; } }

		public int Count { get { return factors.Count; } }

		/// <summary>
		/// The clone is built with the public constructor, so it gets the label and factors but an
		/// empty primary type set.
		/// </summary>
		public LoadCombinationFactors Clone()
		{
			var clone = new LoadCombinationFactors(this.Label);
			foreach (var value in factors)
			{
				clone.SetFactor(value.Key, value.Value);
			}
			return clone;
		}

		/// <summary>
		/// Unlike Add, SetFactor stores a zero, which then counts for HasFactor and is printed by
		/// ToString.
		/// </summary>
		public void SetFactor(LoadCaseType type, double factor) { factors[type] = factor; }
		public double GetFactor(LoadCaseType type) { return factors.GetValueOrDefault(type); }
		public bool HasFactor(LoadCaseType type) { return factors.ContainsKey(type); }
		public bool HasAnyFactor() { return factors.Any(); }

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Label + " = ");
			bool isFirst = true;
			foreach (Tuple<LoadCaseType, string> caseType in caseSymbols)
			{
				if (this.HasFactor(caseType.Item1))
				{
					double factor = this.GetFactor(caseType.Item1);
					// Whole numbers print with one decimal, so 1 becomes "1.0". Other values use
					// the general format, so 1.25 stays "1.25".
					string format = factor == Math.Floor(factor) ? "F1" : "G";
					// A negative term gets "- " and its absolute value even when it comes first,
					// so Wind -0.9 gives "- 0.9W".
					if (factor < 0)
					{
						factor = Math.Abs(factor);
						sb.Append("- " + factor.ToString(format, CultureInfo.InvariantCulture) + caseType.Item2 + " ");
					}
					else
					{
						if (!isFirst) sb.Append("+ " + factor.ToString(format, CultureInfo.InvariantCulture) + caseType.Item2 + " ");
						else sb.Append(factor.ToString(format, CultureInfo.InvariantCulture) + caseType.Item2 + " ");
					}
					isFirst = false;
				}
			}
			// Trim drops the trailing space after the last term. With no factors, the result is
			// just the label followed by " =", as in "U1 =".
			return sb.ToString().Trim();
		}

		private readonly string label;
		private readonly Dictionary<LoadCaseType, double> factors = new Dictionary<LoadCaseType, double>();
		private readonly IReadOnlyHashSet<LoadCaseType> primaryLoadCaseTypes;

		private void Add(LoadCaseEntry factor)
		{
			if (factor.Value != 0)
			{
				SetFactor(factor.Type, factor.Value);
			}
		}

		/// <summary>
		/// These letters match the parser's type map, which the round-trip check depends on.
		/// </summary>
		private static readonly List<Tuple<LoadCaseType, string>> caseSymbols = new List<Tuple<LoadCaseType, string>>
		{
			new Tuple<LoadCaseType, string>(LoadCaseType.Dead, "D"),
			new Tuple<LoadCaseType, string>(LoadCaseType.Live, "L"),
			new Tuple<LoadCaseType, string>(LoadCaseType.Snow, "S"),
			new Tuple<LoadCaseType, string>(LoadCaseType.Wind, "W"),
			new Tuple<LoadCaseType, string>(LoadCaseType.EQ, "E"),
			new Tuple<LoadCaseType, string>(LoadCaseType.Soil, "H")
		};
	}
}
