using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.Misc;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;

namespace MeldaZa.Products.Mats.ViewModels.Reporting.API
{
	/// <summary>
	/// Interface for the class that prepares data for reporter.
	/// </summary>
	internal interface IReporterDataProvider
	{
		/// <summary>
		/// Gets the screenshots.
		/// </summary>
		/// <value>
		/// The screenshots.
		/// </value>
		IList<ReporterImageData> Screenshots { get; }

		/// <summary>
		/// Prepares the model for reporter.
		/// </summary>
		/// <param name="forUpdate">if set to <c>true</c> uses a rendering context for update.</param>
		void PrepareModelForReporter(bool forUpdate);

		/// <summary>
		/// Prepares the model for reporter.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="generateDiagrams">if set to <c>true</c> [generate diagrams].</param>
		void PrepareModelForReporter(MainStorageModel model, bool generateDiagrams);

		/// <summary>
		/// Gets the general information.
		/// </summary>
		/// <returns></returns>
		GeneralInfo GetGeneralInfo();
	}
}
