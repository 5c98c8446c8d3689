/*
 * Builds options for a save-file dialog that offers one filter per requested report format, with
 * the given format preselected. The primary and extra formats are merged and deduplicated, then
 * turned into filters by a switch. The filter for the primary format sets the default extension,
 * the filter index and the extension on the suggested file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportViewing;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace ReporterState
{
    /// <summary>
    ///     Report generation helper methods.
    /// </summary>
    internal static class SaveDialogFactory
    {
        /// <summary>
        ///     Gets the SaveFileDialogOptions.
        /// </summary>
        /// <param name="directory">The directory to show as starting.</param>
        /// <param name="name">The name of the file.</param>
        /// <param name="format">The format for which the save file dialog should be configured.</param>
        /// <param name="formats">The formats to include as query, caller is also included.</param>
        /// <returns>A SaveFileDialogOptions for the specific format</returns>
        public static SaveFileDialogOptions Create(
            string directory,
            string name,
            ReportFileFormat format,
            params ReportFileFormat[] formats)
        {
            var inputformat = format;
            if (formats == null)
            {
                throw new ArgumentNullException("formats");
            }

            // The primary format is appended after the extras, and Distinct keeps the first
            // occurrence in order; e.g. format Pdf with formats {Word, Pdf} gives [Word, Pdf].
            var formatsList = formats.ToList();
            formatsList.Add(inputformat);
            var distinctFormats = formatsList.Distinct().ToList();

            var saveFileDialogFilter = new List<FileExtensionFilter>();
            foreach (var item in distinctFormats)
            {
                // Only Word, Pdf, Text, Excel and Csv have filters; any other format, such as
                // OpenXmlWord, throws here, including when it is the primary format.
                switch (item)
                {
                    case ReportFileFormat.Word:
                        saveFileDialogFilter.Add(new ReportFileFilter("Word Files (*.docx)", "docx", item));
                        break;
                    case ReportFileFormat.Pdf:
                        saveFileDialogFilter.Add(new ReportFileFilter("PDF Files (*.pdf)", "pdf", item));
                        break;
                    case ReportFileFormat.Text:
                        saveFileDialogFilter.Add(new ReportFileFilter("Text Files (*.txt)", "txt", item));
                        break;
                    case ReportFileFormat.Excel:
                        saveFileDialogFilter.Add(new ReportFileFilter("Excel Files (*.xlsx)", "xlsx", item));
                        break;
                    case ReportFileFormat.Csv:
                        saveFileDialogFilter.Add(new ReportFileFilter("CSV Files (*.csv)", "csv", item));
                        break;
                    default: throw new ArgumentOutOfRangeException();
                }
            }

            // A null, empty or whitespace directory falls back to the user's Personal special
            // folder.
            directory = string.IsNullOrWhiteSpace(directory)
                ? Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                : directory;

            // First cannot fail: the primary format is in the list, and every listed format either
            // got a filter or already threw.
            var filter = saveFileDialogFilter.OfType<ReportFileFilter>()
                                             .First(o => o.Format == inputformat);
            // A name of "report" with Pdf becomes "report.pdf"; a null name gives ".pdf".
            name = name + "." + filter.Extension;
            // FilterIndex is the zero-based IndexOf position of the chosen filter; with [Word,
            // Pdf] and Pdf selected it is 1.
            var saveFileDialogOptions = new SaveFileDialogOptions(saveFileDialogFilter, filter.Extension, directory)
                                        {
                                            FilterIndex = saveFileDialogFilter.OfType<ReportFileFilter>().ToList().IndexOf(filter),
                                            InitialFileName = name
                                        };
            return saveFileDialogOptions;
        }
    }
}
