/*
 * Holds one reinforcing bar entry (size label, diameter, area and weight) and derives an integer
 * sort key from size labels written as "#n".
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Projects
{
	using System;
	using System.Globalization;

	public sealed class BarSetItem : MeldaZa.CoreAssets.GUI.DesktopControls.Data.NotifyPropertyChangedObjectBase
	{
		public BarSetItem(string size, double diameter, double area, double weight)
		{
			this.Size = size;
			this.Diameter = diameter;
			this.Area = area;
			this.Weight = weight;

			int sortableSize;
			// For "#5" the text after the '#' parses to 5. A blank label, one without the leading
			// '#', or a tail that is not an integer, such as "#5M", leaves sortableSize at 0.
			// Invariant culture keeps the result the same in every locale.
			if (!string.IsNullOrWhiteSpace(size) && size.StartsWith("#") &&
				Int32.TryParse(size.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out sortableSize))
			{
				this.sortableSize = sortableSize;
			}
		}

		public int SortableSize
		{
			get
			{
				return this.sortableSize;
			}
		}

		public string Size
		{
			get
			{
				return this.size;
			}

			set
			{
				this.size = value;
			}
		}

		public double Diameter
		{
			get
			{
				return this.diameter;
			}

			set
			{
				this.diameter = value;
			}
		}

		public double Area
		{
			get
			{
				return this.area;
			}

			set
			{
				this.area = value;
			}
		}

		public double Weight
		{
			get
			{
				return this.weight;
			}

			set
			{
				this.weight = value;
			}
		}
		
		/// <summary>
		/// Set only in the constructor, so assigning Size later does not change SortableSize.
		/// </summary>
		readonly int sortableSize;
		private string size;
		private double diameter;
		private double area;
		private double weight;
	}
}
