/*
 * Holds print paging choices: an optional page count, a lines-per-page number and a lines-per-page
 * mode flag.
 */
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation
{
	public sealed class PrintOptionsSetup
	{
		public int? PagesCount { get; set; }

		public int NumberOfLinesPerPage { get; set; }

		public bool LinesPerPageMode { get; set; }

	}
}
