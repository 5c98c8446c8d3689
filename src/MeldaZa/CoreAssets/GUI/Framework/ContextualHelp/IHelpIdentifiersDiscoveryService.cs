namespace MeldaZa.CoreAssets.GUI.Framework.ContextualHelp
{
    /// <summary>
    /// Collects the help identifiers the views use, for checking them against the help file.
    /// </summary>
    public interface IHelpIdentifiersDiscoveryService
    {
        void CopyIdentifiersToClipboard();

        void OpenFileAndVerifyIdentifiers();
    }
}
