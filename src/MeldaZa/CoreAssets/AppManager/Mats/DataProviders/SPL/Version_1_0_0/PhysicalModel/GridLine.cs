using System.Runtime.Serialization;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.SPL.Version_1_0_0.PhysicalModel
{
	/// <summary>
	/// Grid line.
	/// </summary>
	[DataContract(Name = "GridLine", Namespace = "http://meldaza.org/spSPL/Mats_1_0_0/")]
	[KnownType(typeof(Point))]
	internal sealed class GridLine
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GridLine"/> class.
		/// </summary>
		/// <param name="location">The location.</param>
		/// <param name="spacing">The spacing in <b>inch</b>.</param>
		/// <param name="label">The label.</param>
		/// <param name="isHorizontal">If set to <c>true</c> indicates the line is horizontal.</param>
		public GridLine(double location, double spacing, string label, bool isHorizontal)
		{
			// The stored values are taken as given, with no check on sign or spacing. The label
			// may be null, since it is optional on read.
			Location = location;
			Spacing = spacing;
			Label = label;
			IsHorizontal = isHorizontal;
		}

		/// <summary>
		/// Gets or sets the location of the line in units <b>inches</b>. 
		/// </summary>
		/// <value>
		/// The location.
		/// </value>
		[DataMember(Name = "Location", IsRequired = true)]
		public double Location { get; set; }

		/// <summary>
		/// Gets or sets the spacing in <b>inches</b>.
		/// </summary>
		/// <value>
		/// The spacing.
		/// </value>
		[DataMember(Name = "Spacing", IsRequired = true)]
		public double Spacing { get; set; }

		/// <summary>
		/// Gets or sets the label.
		/// </summary>
		/// <value>
		/// The label.
		/// </value>
		[DataMember(Name = "Label", IsRequired = false)]
		public string Label { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is horizontal.
		/// Indicates whether this grid line is horizontal along X-axis.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is horizontal; otherwise, <c>false</c>.
		/// </value>
		[DataMember(Name = "IsHorizontal", IsRequired = true)]
		public bool IsHorizontal { get; set; }
	}
}
