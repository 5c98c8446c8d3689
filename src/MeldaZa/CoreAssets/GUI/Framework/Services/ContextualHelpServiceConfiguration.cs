/*
 * Holds the three switches that ContextualHelpService.Initialize copies when a configuration is
 * given.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public sealed class ContextualHelpServiceConfiguration
    {
        public bool AllowLocalHelp { get; set; }
        public bool AllowWebBrowserHelp { get; set; }
        public bool FallbackToShellExecute { get; set; }
    }
}
