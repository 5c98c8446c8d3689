using System;

using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
	/// <summary>
	/// Nodal Spring type.
	/// </summary>
	public sealed class NodalSpringDefinition : ILabeledDefinition
	{
		private static readonly string labelPrefix = "Spr";

		private string label;

		private double springConstant;

		private readonly bool isDefault;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="label">Label</param>
		/// <param name="springConstant">Spring Constant in kips/ft</param>
		/// <param name="isDefault">Whether the item is the default</param>
		public NodalSpringDefinition(string label, double springConstant, bool isDefault)
		{
			Label = label;
			SpringConstant = springConstant;
			// Whether the item is the default is set only on construction and cannot change later.
			this.isDefault = isDefault;
		}

		/// <summary>
		/// Deep Copy Constructor
		/// </summary>
		/// <param name="other"><see cref="NodalSpringDefinition"/> to copy</param>
		public NodalSpringDefinition(NodalSpringDefinition other)
		{
			if (other == null)
			{
				throw new ArgumentNullException(nameof(other));
			}

			Label = other.Label;
			SpringConstant = other.SpringConstant;
			// The spring constant is copied as a value, so the copy is independent of the source.
			isDefault = other.IsDefault;
		}

		/// <summary>
		/// Nodal spring label prefix.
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
		/// Spring constant in kips/ft
		/// </summary>
		public double SpringConstant
		{
			get { return springConstant; }
			set { springConstant = value; }
		}

		/// <summary>
		/// Whether the item is the default
		/// </summary>
		public bool IsDefault => isDefault;
	}
}
