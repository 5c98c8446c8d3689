/*
 * A file dialog filter entry that pairs the inherited label and extension with the
 * ReportFileFormat it selects, fixed at construction.
 */
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace ReportViewing
{
	internal sealed class ReportFileFilter : FileExtensionFilter
	{
		public ReportFileFilter(string label, string extension, ReportFileFormat format) : base(label, extension)
		{
			this.Format = format;
		}

		public ReportFileFormat Format { get; private set; }
	}
}
