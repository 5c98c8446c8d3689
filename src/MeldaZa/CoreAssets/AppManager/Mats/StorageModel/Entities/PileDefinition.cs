using System;

using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
	/// <summary>
	/// Pile type.
	/// </summary>
	public sealed class PileDefinition : ILabeledDefinition
	{
		private static readonly string labelPrefix = "Pile";

		private string label;

		private PileType type;

		private double dimensionA;

		private double dimensionB;

		private double dimensionC;

		private double dimensionD;

		private double length;

		private double embedment;

		private double springConstant;

		private PileMaterialType pileMaterial;

		private double youngModulus;

		private string soil;

		private bool isSpringAutoCalculated;

		private bool isDefault;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="label">Label</param>
		/// <param name="isDefault">Whether the item is the default</param>
		public PileDefinition(string label, bool isDefault)
		{
			// Every other property starts at its type's default (zero, false, null or the first
			// enum value) until it is set.
			Label = label;
			IsDefault = isDefault;
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		///<param name="other"><see cref="PileDefinition"/> to copy</param>
		public PileDefinition(PileDefinition other)
		{
			if (other == null)
			{
				throw new ArgumentNullException(nameof(other));
			}

			// All fields are values or strings, so this field-by-field copy leaves the copy
			// independent of the source.
			Label = other.Label;

			// Any field added to this class must also be copied here, since Clone relies on this
			// constructor.
			Type = other.Type;

			DimensionA = other.DimensionA;
			DimensionB = other.DimensionB;
			DimensionC = other.DimensionC;
			DimensionD = other.DimensionD;

			Length = other.Length;
			Embedment = other.Embedment;

			SpringConstant = other.SpringConstant;

			PileMaterial = other.PileMaterial;
			YoungModulus = other.YoungModulus;

			Soil = other.Soil;
			IsSpringAutoCalculated = other.IsSpringAutoCalculated;
			IsDefault = other.IsDefault;
		}

		/// <summary>
		/// Pile label prefix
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
		/// Pile type
		/// </summary>
		public PileType Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Parameter A value in in
		/// </summary>
		public double DimensionA
		{
			get { return dimensionA; }
			set { dimensionA = value; }
		}

		/// <summary>
		/// Parameter B value in in
		/// </summary>
		public double DimensionB
		{
			get { return dimensionB; }
			set { dimensionB = value; }
		}

		/// <summary>
		/// Parameter C value in in
		/// </summary>
		public double DimensionC
		{
			get { return dimensionC; }
			set { dimensionC = value; }
		}

		/// <summary>
		/// Parameter D value in in
		/// </summary>
		public double DimensionD
		{
			get { return dimensionD; }
			set { dimensionD = value; }
		}

		/// <summary>
		/// Length value in in
		/// </summary>
		public double Length
		{
			get { return length; }
			set { length = value; }
		}

		/// <summary>
		/// Embedment value in in
		/// </summary>
		public double Embedment
		{
			get { return embedment; }
			set { embedment = value; }
		}

		/// <summary>
		/// Spring constant value in kip/in
		/// </summary>
		public double SpringConstant
		{
			get { return springConstant; }
			set { springConstant = value; }
		}

		/// <summary>
		/// Pile material
		/// </summary>
		public PileMaterialType PileMaterial
		{
			get { return pileMaterial; }
			set { pileMaterial = value; }
		}

		/// <summary>
		/// Young modulus in psi
		/// </summary>
		public double YoungModulus
		{
			get { return youngModulus; }
			set { youngModulus = value; }
		}

		/// <summary>
		/// Soil
		/// </summary>
		public string Soil
		{
			get { return soil; }
			set { soil = value; }
		}

		/// <summary>
		/// Whether the spring is auto calculated
		/// </summary>
		public bool IsSpringAutoCalculated
		{
			get { return isSpringAutoCalculated; }
			set { isSpringAutoCalculated = value; }
		}

		/// <summary>
		/// Whether the item is the default
		/// </summary>
		public bool IsDefault
		{
			get { return isDefault; }
			set { isDefault = value; }
		}

		/// <summary>
		/// Return a copy of this object
		/// </summary>
		/// <returns>Cloned Pile</returns>
		public PileDefinition Clone()
		{
			// Delegates to the copy constructor, so both always copy the same set of fields.
			return new PileDefinition(this);
		}
	}
}
