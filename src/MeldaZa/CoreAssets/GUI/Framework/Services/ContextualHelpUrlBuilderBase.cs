using System.Reflection;
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework.ContextualHelp;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// Helper class for providing a valid file path and contents to the <see cref="IContextualHelpService"/> for launching local or web contextual help.
    /// </summary>
    public abstract class ContextualHelpUrlBuilderBase : IContextualHelpUrlBuilder
    {
        /// <summary>
        /// Exposed so derived builders use the same file-system abstraction when checking for the
        /// local manual.
        /// </summary>
        public IFileSystemService FileSystemService { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="ContextualHelpUrlBuilderBase"/>.
        /// </summary>
        /// <param name="fileSystemService"></param>
        protected ContextualHelpUrlBuilderBase(IFileSystemService fileSystemService)
        {
            FileSystemService = fileSystemService;
        }

        /// <summary>
        /// Creates arguments for a web browser, by using <see cref="CreateUrlParameters"/>.
        /// </summary>
        public abstract string CreateWebBrowserUrl(HelpID helpId);

        public virtual string CreateUrlParameters(HelpID helpId)
        {
            ValidationHelper.IsNotNull(helpId, nameof(helpId), Component.GUIFramework, "{DAA0C3D0-D43C-4ABD-A84C-E8D3E178A491}");
            // this works for web PDF reader
            return "pagemode=bookmarks&nameddest={0}".FormatText(helpId.Identifier);
        }

        public virtual string CreateWebBrowserUrl(HelpID helpId, string manualFileName, string webBaseAddress)
        {
            var localManualFilePath = GetLocalFilePath();
            // The URL is wrapped in quotes because it is passed as one command-line argument and
            // the local path may contain spaces. The local file takes priority, with
            // webBaseAddress used only when it is missing.
            return FileSystemService.FileExists(localManualFilePath)
                ? "\"file:///{0}#{1}\"".FormatText(localManualFilePath, CreateUrlParameters(helpId))
                : "\"{2}/{0}#{1}\"".FormatText(manualFileName, CreateUrlParameters(helpId), webBaseAddress);
        }

        public abstract string GetLocalFilePath();

        /// <summary>
        /// Retrieves the path to the local manual file.
        /// </summary>
        /// <returns>
        /// The local path to the manual file,
        /// otherwise an empty string.
        /// </returns>
        public virtual string GetLocalFilePath(string manualSubdirectory, string manualFileName)
        {
            // The path is resolved from the directory of this framework assembly, not the entry
            // executable, so the manual must be deployed next to this assembly.
            var currentAssembly = Assembly.GetExecutingAssembly();
            if (currentAssembly?.Location == null || string.IsNullOrWhiteSpace(currentAssembly.Location))
            {
                // An empty path makes the callers' existence checks fail, which steers help to the
                // next route instead of throwing.
                return string.Empty;
            }

            var executingDirectory = Path.GetDirectoryName(currentAssembly.Location);
            if (string.IsNullOrWhiteSpace(executingDirectory))
            {
                // If there is no directory, we can't combine it to get a filepath
                return string.Empty;
            }

            return Path.Combine(executingDirectory, manualSubdirectory, manualFileName);
        }
    }
}
