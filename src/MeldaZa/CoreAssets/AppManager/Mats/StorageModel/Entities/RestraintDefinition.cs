using System;

using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
	/// <summary>
	/// Restraint type.
	/// </summary>
	public sealed class RestraintDefinition : ILabeledDefinition
	{
		private string label;

		private readonly RestraintType restraintType;

		private bool isDefault;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="label">Restraint Label</param>
		/// <param name="type">Restraint Type</param>
		/// <param name="isDefault">Whether the item is the default</param>
		public RestraintDefinition(string label, RestraintType type, bool isDefault)
		{
			Label = label;
			// The restraint type can be set only by a constructor; to change it, build a new
			// definition.
			restraintType = type;
			IsDefault = isDefault;
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="other"><see cref="RestraintDefinition"/> to copy</param>
		public RestraintDefinition(RestraintDefinition other)
		{
			if (other == null)
			{
				throw new ArgumentNullException(nameof(other));
			}

			Label = other.Label;
			// Read through the public property, since the private field of the other instance
			// holds the same value.
			restraintType = other.RestraintType;
			IsDefault = other.IsDefault;
		}

		/// <summary>
		/// Label
		/// </summary>
		public string Label
		{
			get { return label; }
			set { label = value; }
		}

		/// <summary>
		/// Restraint type
		/// </summary>
		public RestraintType RestraintType => restraintType;

		/// <summary>
		/// Whether the item is the default
		/// </summary>
		public bool IsDefault
		{
			get { return isDefault; }
			set { isDefault = value; }
		}
	}
}
