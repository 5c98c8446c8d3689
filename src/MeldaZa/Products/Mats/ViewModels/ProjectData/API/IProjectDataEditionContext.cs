using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.API
{
	/// <summary>
	/// Interface for the project data edition context
	/// </summary>
	internal interface IProjectDataEditionContext
	{
		/// <summary>
		/// Gets or sets the current unit system.
		/// </summary>
		/// <value>
		/// The current unit system.
		/// </value>
		UnitSystem CurrentUnitsystem { get; set; }
	}
}
