using System;
using System.Collections.Generic;
using System.Linq;

using Base;

using LoadCombinationDefinition1_0_0 = MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel.LoadCombinationDefinition;
using LoadCombinationLevel1_0_0 = MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel.LoadCombinationLevel;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
	/// <summary>
	/// Load Combination type.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{Label} - {LoadCaseCoefficients.Count}")]
	public sealed class LoadCombinationDefinition : ILabeledDefinition
	{
		private static readonly string ultimateLabelPrefix = "U";

		private static readonly string serviceLabelPrefix = "S";

		private string label;

		private LoadCombinationLevel loadCombinationLevel;

		private readonly List<LoadCaseCoefficient> loadCaseCoefficients;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="label">Label</param>
		/// <param name="loadCombinationLevel">Load combination level</param>
		/// <param name="loadCaseCoefficients">List of load cases coefficients</param>
		public LoadCombinationDefinition(string label, LoadCombinationLevel loadCombinationLevel, List<LoadCaseCoefficient> loadCaseCoefficients)
		{
			Label = label;
			LoadCombinationLevel = loadCombinationLevel;
			// The list is kept by reference, not copied, so later changes by the caller show up in
			// this combination.
			this.loadCaseCoefficients = loadCaseCoefficients;
		}

		/// <summary>
		/// Constructor. To be used by serializers only.
		/// </summary>
		/// <param name="loadCombination">Load combination</param>
		internal LoadCombinationDefinition(LoadCombinationDefinition1_0_0 loadCombination)
		{
			if (loadCombination == null)
			{
				throw new ArgumentNullException(nameof(loadCombination));
			}

			Label = loadCombination.Label;

			// Each serialized coefficient is converted into a new entity, so nothing is shared
			// with the serialized object.
			this.loadCaseCoefficients = new List<LoadCaseCoefficient>();
			loadCaseCoefficients.AddRange(loadCombination.LoadCaseCoefficients.Select(a => new LoadCaseCoefficient(a)));

			// Only the Service and Ultimate levels are mapped; any other serialized level leaves
			// the level at its default value.
			if (loadCombination.LoadCombinationLevel == LoadCombinationLevel1_0_0.Service)
			{
				LoadCombinationLevel = LoadCombinationLevel.Service;
			}
			if (loadCombination.LoadCombinationLevel == LoadCombinationLevel1_0_0.Ultimate)
			{
				LoadCombinationLevel = LoadCombinationLevel.Ultimate;
			}
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="other"><see cref="LoadCombinationDefinition"/> to copy</param>
		public LoadCombinationDefinition(LoadCombinationDefinition other)
		{
			if (other == null)
			{
				throw new ArgumentNullException(nameof(other));
			}

			Label = other.Label;
			LoadCombinationLevel = other.LoadCombinationLevel;
			// Each coefficient is copied, so editing the copy's coefficients leaves the source's
			// list untouched.
			loadCaseCoefficients = other.LoadCaseCoefficients.Select(x => new LoadCaseCoefficient(x)).ToList();
		}

		/// <summary>
		/// Ultimate Load Combination label prefix
		/// </summary>
		public static string UltimateLabelPrefix => ultimateLabelPrefix;

		/// <summary>
		/// Service Load Combination label prefix
		/// </summary>
		public static string ServiceLabelPrefix => serviceLabelPrefix;

		/// <summary>
		/// Label
		/// </summary>
		public string Label
		{
			get { return label; }
			set { label = value; }
		}

		/// <summary>
		/// Load combination level
		/// </summary>
		public LoadCombinationLevel LoadCombinationLevel
		{
			get { return loadCombinationLevel; }
			set { loadCombinationLevel = value; }
		}

		/// <summary>
		/// List of load cases coefficients
		/// </summary>
		public List<LoadCaseCoefficient> LoadCaseCoefficients => loadCaseCoefficients;

		/// <summary>
		/// Return a deep copy of this object
		/// </summary>
		/// <returns>Cloned Load Combination</returns>
		public LoadCombinationDefinition Clone()
		{
			// Builds new coefficients from load case and coefficient alone; any other state on a
			// coefficient is not carried over.
			var clone = LoadCaseCoefficients.Select(x => new LoadCaseCoefficient(x.LoadCase, x.Coefficient)).ToList();
			return new LoadCombinationDefinition(Label, LoadCombinationLevel, clone);
		}

		/// <summary>
		/// Check whether given data has the same load case coefficients as this object
		/// </summary>
		/// <param name="data"><see cref="LoadCombinationDefinition"/> to check data for</param>
		/// <returns>True if data is the same, false otherwise</returns>
		public bool IsEquivalentTo(LoadCombinationDefinition data)
		{
			if (data == null)
			{
				return false;
			}

			// Coefficients are compared by position, so the same entries in a different order
			// count as different.
			if (LoadCaseCoefficients.Count != data.LoadCaseCoefficients.Count)
			{
				return false;
			}

			for (var i = 0; i < LoadCaseCoefficients.Count; i++)
			{
				var a = LoadCaseCoefficients[i];
				var b = data.LoadCaseCoefficients[i];
				// Load case names are compared ordinally and case-sensitively.
				if (!string.Equals(a.LoadCase, b.LoadCase))
				{
					return false;
				}

				// Coefficients within 0.0001 of each other count as equal, e.g. 1.20000 and
				// 1.20005 match but 1.2 and 1.2002 do not.
				const double factor = 0.0001;
				// Written as a negated comparison so that a NaN coefficient on either side makes
				// the result false.
				if (!(Math.Abs(a.Coefficient - b.Coefficient) <= factor))
				{
					return false;
				}
			}

			// The label and the level are not compared; only the coefficients decide equivalence.
			return true;
		}
	}
}
