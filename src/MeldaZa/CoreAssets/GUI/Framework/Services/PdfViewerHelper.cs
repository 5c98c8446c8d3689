/*
 * Builds command-line arguments that open a PDF at a named destination, for a few viewers
 * recognised by name. CreateArguments validates its inputs and then checks the viewer name against
 * known names in a fixed order, case-insensitively. On the first match it formats that viewer's
 * argument syntax with the help identifier and file path and returns true. Otherwise it returns
 * false with null arguments.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// Helper for retrieving arguments for invoking PDF viewer for displaying help topics.
    /// </summary>
    public static class PdfViewerHelper
    {
        /// <summary>
        /// Returns the identifier unchanged; every branch gets its destination name through this
        /// method.
        /// </summary>
        private static string MyPrepareHelpIdentifier(HelpID helpId)
        {
            return helpId.Identifier;
        }

        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        public static bool CreateArguments(string viewerPath, HelpID helpId, string pdfFilePath, out string arguments)
        {
            ValidationHelper.IsNotNull(helpId, nameof(helpId), Component.GUIFramework, "{5B148B4A-DB6D-4F33-9BD3-9C82F3665E1A}");
            ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(viewerPath, nameof(viewerPath), Component.GUIFramework, "{E6694CA5-1A8E-4F90-86DA-74F4E2FBA010}");
            ValidationHelper.IsNotNullOrEmptyOrWhiteSpace(pdfFilePath, nameof(pdfFilePath), Component.GUIFramework, "{A934432F-598B-4B67-ABAC-352910801ED2}");

            // Stays null when no viewer matches.
            arguments = null;

            var viewerName = Path.GetFileName(viewerPath);
            // The first match wins, so a name such as SumatraPDF.exe only reaches its own branch
            // if the earlier check does not match it.
            if (viewerName.Contains("PDFXCview", System.StringComparison.OrdinalIgnoreCase))
            {
                // With identifier Intro and file C:\help.pdf this yields /A
                // "pagemode=bookmarks&nameddest=Intro" "C:\help.pdf".
                arguments = "/A \"pagemode=bookmarks&nameddest={0}\" \"{1}\"".FormatText(MyPrepareHelpIdentifier(helpId), pdfFilePath);
                return true;
            }

            if (viewerName.Contains("SumatraPDF", System.StringComparison.OrdinalIgnoreCase))
            {
                arguments = "-named-dest \"{0}\" \"{1}\"".FormatText(MyPrepareHelpIdentifier(helpId), pdfFilePath);
                return true;
            }

            if (viewerName.Contains("Foxit", System.StringComparison.OrdinalIgnoreCase))
            {
                arguments = "/A \"nameddest={0}\" \"{1}\"".FormatText(MyPrepareHelpIdentifier(helpId), pdfFilePath);
                return true;
            }

            // This check looks at the whole path, not just the file name, so a folder name
            // containing the text also matches.
            if (viewerPath.Contains("Adobe", System.StringComparison.OrdinalIgnoreCase))
            {
                arguments = @"/A ""pagemode=bookmarks&nameddest={0}"" ""{1}""".FormatText(MyPrepareHelpIdentifier(helpId), pdfFilePath);
                return true;
            }

            return false;
        }
    }
}
