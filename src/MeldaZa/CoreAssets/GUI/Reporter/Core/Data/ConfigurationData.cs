/*
 * Enums for reporter configuration: default report type, explorer side, report file formats and
 * font sizes; of these only ReportFileFormat is marked serializable.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Data {
	public enum DefaultReportType {
		Word,
		Pdf,
		Text,
		Excel,
		Csv
	}

	public enum ExplorerPosition
	{
		/// <summary>
		/// Right is 0, so it is the value an unset ExplorerPosition takes.
		/// </summary>
		Right = 0,
		Left = 1
	}

	[Serializable]
	public enum ReportFileFormat 
	{
		Word,
		Pdf,
		Text,
		Excel,
		Csv,
		OpenXmlWord
	}

	public enum ReportFontSizes
	{
		Large,
		Medium,
		Small
	}
}
