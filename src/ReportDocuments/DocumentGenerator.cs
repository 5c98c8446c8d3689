/*
 * Declares a source that exposes a document's outline items as a list.
 */
using System.Collections.Generic;
using ReportOutline;

namespace ReportDocuments
{
	public interface DocumentGenerator
	{
		IList<OutlineItem> Outlines
		{
			get;
		}
	}
}
