using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;

namespace bq
{
    /// <summary>The commands of the reporter window, handed to the reporting view models.</summary>
    public sealed class ReporterCommands : IReporterCommands
    {
    }
}
