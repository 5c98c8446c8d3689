/*
 * Defines a range of int page numbers that can also copy itself into printer settings before
 * printing.
 */
using Segments;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing
{
	#region interface

	public interface IPageSelection : LineRange<int>
	{
		void ApplyPrinterSettings(System.Drawing.Printing.PrinterSettings printerSettings);
	}

	#endregion interface
}
