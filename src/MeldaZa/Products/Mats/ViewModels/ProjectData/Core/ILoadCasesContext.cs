namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Core
{
	/// <summary>
	/// Contract for the load cases panel context
	/// </summary>
	internal interface ILoadCasesContext
	{
		/// <summary>
		/// Gets or sets a value indicating whether load cases collection [has been modified].
		/// </summary>
		/// <value>
		/// <c>true</c> if load cases collection modified; otherwise, <c>false</c>.
		/// </value>
		bool LoadCasesModified { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [service load combinations visited].
		/// </summary>
		/// <value>
		/// <c>true</c> if [service load combinations visited]; otherwise, <c>false</c>.
		/// </value>
		bool ServiceLoadCombinationsVisited { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [ultimate load combinations visited].
		/// </summary>
		/// <value>
		/// <c>true</c> if [ultimate load combinations visited]; otherwise, <c>false</c>.
		/// </value>
		bool UltimateLoadCombinationsVisited { get; set; }

		/// <summary>
		/// Resets this instance.
		/// </summary>
		void Reset();

		/// <summary>
		/// Marks the data as modified.
		/// </summary>
		void MarkAsModified();

	}
}
