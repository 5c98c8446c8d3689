using System;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;

namespace MeldaZa.Products.Mats.ViewModels.Reporting.API
{
	/// <summary>
	/// The reporter window: shows the report of the current results and rebuilds it on request.
	/// </summary>
	internal interface IMatsReporterMainViewModel
	{
		event EventHandler OutdatedReportRebuildRequested;

		event EventHandler ReportGenerated;

		ReporterMainWindow View { get; }

		void Show();

		void BringToFront();

		/// <summary>
		/// Activates the window when it is busy or minimized; returns whether it did.
		/// </summary>
		bool TryBringReporterToFront();

		bool HasGeneratedReport();

		void CancelReportGeneration(bool force);
	}
}
