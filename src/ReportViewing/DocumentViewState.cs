/*
 * Holds a viewer's zoom scale and scale mode; IsFirstDocumentChange starts true for every new
 * instance.
 */
using Telerik.Windows.Documents.Fixed.UI;

namespace ReportViewing
{
	public sealed class DocumentViewState
	{
		public DocumentViewState()
		{
			this.IsFirstDocumentChange = true;
		}

		public double Scale { get; set; }

		public ScaleMode ScaleMode { get; set; }

		public bool IsFirstDocumentChange { get; set; }
	}
}
