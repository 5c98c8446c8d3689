using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API
{
    /// <summary>What the reporter shows while reports are read and generated.</summary>
    public interface IReportingState
    {
        ReportOptions Options { get; }

        IReporterCommands Commands { get; }

        bool IsDirty { get; set; }

        bool IsCurrentlyReadingData { get; set; }

        bool IsCurrentlyGeneratingReport { get; set; }

        bool ShouldShowRegenerateButton { get; }

        bool ShowPleaseWaitProgramIsSolving { get; set; }

        bool ShowNoPreviewAvailableMessage { get; set; }

        IReadOnlyHashSet<ReportFileFormat> CanceledFormats { get; }

        string AdditionalBusyIndicatorMessage { get; set; }

        void AddCanceledFormat(ReportFileFormat format);

        void ClearCanceledFormats();

        void RemoveCanceledFormat(ReportFileFormat format);
    }

    /// <summary>The commands of the reporter window, handed to its view models.</summary>
    public interface IReporterCommands
    {
    }
}
