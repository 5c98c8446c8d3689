using MeldaZa.CoreAssets.AppManager.Mats.Reporting;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;

namespace MeldaZa.Products.Mats.ViewModels.Reporting.API
{
	/// <summary>
	/// Application context used for Mats reports generation.
	/// </summary>
	internal interface IMatsReportingApplicationContext : IReportingState
	{
		/// <summary>
		/// Gets or sets the model.
		/// </summary>
		/// <value>
		/// The model.
		/// </value>
		MatsReportingModel Model { get; set; }

		/// <summary>
		/// Gets the display options.
		/// </summary>
		/// <value>
		/// The display options.
		/// </value>
		ReporterParameters DisplayOptions { get; }

		/// <summary>
		/// Gets the output options.
		/// </summary>
		/// <value>
		/// The output options.
		/// </value>
		MatsDocumentContentOptions DocumentOptions { get; }

		/// <summary>
		/// Gets the application data.
		/// </summary>
		/// <value>
		/// The application data.
		/// </value>
		ApplicationData ApplicationData { get; }
	}
}
