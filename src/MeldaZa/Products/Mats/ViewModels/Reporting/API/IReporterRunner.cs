using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;

namespace MeldaZa.Products.Mats.ViewModels.Reporting.API
{
	/// <summary>
	/// A contract that identifies a class that supports operations over the Mats reporter.
	/// </summary>
	/// <remarks>Represents abstraction between client and implementation of the operations needed for Mats Reporter to work.</remarks>
	/// <remarks>Implementation of this interface is the adapter between the Reporter - technical thing and the rest of the application - business logic.</remarks>
	internal interface IReporterRunner
	{
		#region Operations

		/// <summary>
		/// Shows the reporter. 
		/// Reporter will become ready for data binding with provider.
		/// </summary>
		void ShowReporter();

		/// <summary>
		/// Refreshes the results.
		/// </summary>
		void ShowResults();

		/// <summary>
		/// Updates the model.
		/// </summary>
		void UpdateOnly();

		/// <summary>
		/// Closes the results.
		/// </summary>
		void CloseResults();

		/// <summary>
		/// Closes the reporter.
		/// </summary>
		void CloseReporter();

		/// <summary>
		/// Closes all reporter windows.
		/// </summary>
		void CloseAll();

		/// <summary>
		/// Pops a schema window accordingly to current user action.
		/// </summary>
		GraphicalReportResult ShowGraphicalReporter(GraphicalReportArgs parameters);

		/// <summary>
		/// Updates the only reporter.
		/// </summary>
		void UpdateOnlyReporter();

		/// <summary>
		/// Cancels the reporter generation
		/// </summary>
		void CancelReportGeneration();

		#endregion
	}
}
