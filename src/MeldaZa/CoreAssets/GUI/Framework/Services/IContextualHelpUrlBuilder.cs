/*
 * Builds help addresses for a HelpID, either as a full browser URL or as its parameters, and gives
 * local manual file paths; some overloads take explicit file names and bases.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework.IO;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface IContextualHelpUrlBuilder
    {
        IFileSystemService FileSystemService { get; }

        string CreateWebBrowserUrl(HelpID helpId);

        string CreateUrlParameters(HelpID helpId);

        string CreateWebBrowserUrl(HelpID helpId, string manualFileName, string webBaseAddress);

        string GetLocalFilePath();

        string GetLocalFilePath(string manualSubdirectory, string manualFileName);
    }
}
