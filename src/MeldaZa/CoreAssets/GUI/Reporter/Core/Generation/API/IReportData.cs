using System.IO;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API {
	public interface IReportData {
		bool IsEmpty { get; }

		/// <summary>
		/// Flag that determines if this report data currently visible by user.
		/// </summary>
		bool IsShown { get; set; }

		bool IsValid { get; }

		/// <summary>
		/// Content streams are separate; check IsDisplayContentAvailable before reading
		/// DisplayContent.
		/// </summary>
		Stream ReportContent { get; }

		Stream DisplayContent { get; }

		bool IsDisplayContentAvailable { get; set; }

		void Reset();
	}
}
