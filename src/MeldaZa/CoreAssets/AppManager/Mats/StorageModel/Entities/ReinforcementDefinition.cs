using System;

using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
	/// <summary>
	/// Reinforcement type.
	/// </summary>
	/// <remarks>
	/// Lab = "Reinf"
	/// </remarks>
	public sealed class ReinforcementDefinition : ILabeledDefinition
	{
		private static readonly string labelPrefix = "Reinf";

		private string label;

		private double yieldStrength;

		private double youngModulus;

		private bool isDefault;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="label">Label</param>
		/// <param name="yieldStrength">Yield Strength</param>
		/// <param name="youngModulus">Young's Modulus</param>
		/// <param name="isDefault">Whether the item is the default one</param>
		public ReinforcementDefinition(string label, double yieldStrength, double youngModulus, bool isDefault)
		{
			// Stored as given; no range check is made on the yield strength or the modulus.
			Label = label;
			YieldStrength = yieldStrength;
			YoungModulus = youngModulus;
			IsDefault = isDefault;
		}

		/// <summary>
		/// Deep Copy Constructor
		/// </summary>
		/// <param name="other">Reinforcement to copy</param>
		public ReinforcementDefinition(ReinforcementDefinition other)
		{
			if (other == null)
			{
				throw new ArgumentNullException(nameof(other));
			}

			// All fields are values or strings, so the copy is independent of the source.
			Label = other.Label;
			YieldStrength = other.YieldStrength;
			YoungModulus = other.YoungModulus;
			IsDefault = other.IsDefault;
		}

		/// <summary>
		/// Reinforcement label prefix
		/// </summary>
		public static string LabelPrefix => labelPrefix;

		/// <summary>
		/// Label
		/// </summary>
		public string Label
		{
			get { return label; }
			set { label = value; }
		}

		/// <summary>
		/// Yield Strength
		/// </summary>
		public double YieldStrength
		{
			get { return yieldStrength; }
			set { yieldStrength = value; }
		}

		/// <summary>
		/// Young's Modulus
		/// </summary>
		public double YoungModulus
		{
			get { return youngModulus; }
			set { youngModulus = value; }
		}

		/// <summary>
		/// Whether the item is the default one
		/// </summary>
		public bool IsDefault
		{
			get { return isDefault; }
			set { isDefault = value; }
		}
	}
}
