/*
 * Contract of the results window: showing it, exposing its view, and requesting a rebuild of an
 * outdated report.
 */
using System;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;

namespace MeldaZa.Products.Mats.ViewModels.Reporting.API
{
	/// <summary>
	/// The results (tables) window.
	/// </summary>
	internal interface IMatsResultsMainViewModel
	{
		event EventHandler OutdatedReportRebuildRequested;

		ResultsView View { get; }

		void Show();
	}
}
