/*
 * Pairs a LoadCaseType with a double value in a mutable holder; the constructor assigns both
 * through the property setters, which store them without any checking.
 */
namespace App.ModelMapping
{
	using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

	internal sealed class LoadCaseEntry
	{
		public LoadCaseEntry(LoadCaseType type, double value)
		{
			this.Type = type;
			this.Value = value;
		}

		public LoadCaseType Type
		{
			get
			{
				return this.type;
			}

			set
			{
				this.type = value;
			}
		}

		public double Value
		{
			get
			{
				return this.value;
			}

			set
			{
				this.value = value;
			}
		}

		private LoadCaseType type;
		private double value;
	}
}
