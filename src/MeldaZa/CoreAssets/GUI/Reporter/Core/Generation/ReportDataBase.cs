/*
 * Carries one generated report's content streams and flags, plus an event that owners raise
 * through NotifyReportChanged. Reset returns it to the not-generated state that
 * ProjectReportsGeneratorCore checks before generating again.
 */
using System;
using System.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Generation.API;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Generation
{
    /// <summary>One generated report of the reporter: its content stream and state.</summary>
    public abstract class ReportDataBase : IReportData
    {
        public event EventHandler ReportChanged;

        /// <summary>
        /// Starts true, so a report that was never generated counts as empty.
        /// </summary>
        public bool IsEmpty { get; set; } = true;

        public bool IsShown { get; set; }

        public bool IsValid { get; set; }

        public Stream ReportContent { get; set; }

        public Stream DisplayContent { get; private set; }

        public bool IsDisplayContentAvailable { get; set; }

        /// <summary>
        /// Display content is set only through this method and cleared by Reset.
        /// </summary>
        public void SetDisplayContent(Stream content) => DisplayContent = content;

        public void NotifyReportChanged() => ReportChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Forgets the generated content.</summary>
        public virtual void Reset()
        {
            IsEmpty = true;
            IsValid = false;
            ReportContent = null;
            DisplayContent = null;
            // IsShown and the ReportChanged subscribers survive a reset.
            IsDisplayContentAvailable = false;
        }
    }

    /// <summary>A generated data report (Excel, CSV).</summary>
    public sealed class SheetReportData : ReportDataBase, ReportData.IReportSheetOptions
    {
        public bool UseSimpleSheetName { get; set; }

        public ReporterState.BookmarkMap DocumentMap { get; set; }
    }
}
