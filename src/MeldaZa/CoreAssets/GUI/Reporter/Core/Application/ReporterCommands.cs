using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application
{
    /// <summary>The commands of the reporter window, handed to the reporting view models.</summary>
    public sealed class ReporterCommands : IReporterCommands
    {
    }
}
