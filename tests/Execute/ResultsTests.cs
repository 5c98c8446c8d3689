/*
 * Drives the results explorer over a project solved through an ExecuteTests instance, which this
 * class creates with itself and disposes with itself, so the solve runs in that fixture's
 * temporary folder. The test solves, builds the reporting model from the solve's input, refreshes
 * the explorer, picks the first child of the sum-of-reactions node and waits for its tables. It
 * then exports them as CSV through a file service that answers the save dialog itself. Only the
 * calls the export path makes are implemented there; every other member throws
 * NotSupportedException, so an unexpected file call surfaces as an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Utils;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.Reporting;
using Xunit;

namespace Program.Tests.Execute
{
    /// <summary>The results window's explorer over a solved project, as the results window shows it.</summary>
    public sealed class ResultsTests : IDisposable
    {
        /// <summary>Stands for the user's save dialog: answers with the offered name in the test folder; the files are real.</summary>
        private sealed class Files : IFileSystemService
        {
            /// <summary>
            /// The test sets this to the directory of the project file, and every dialog answer is
            /// built inside it.
            /// </summary>
            public string Folder { get; set; }
            /// <summary>
            /// Records each options object passed to the save dialog, so the test can check what
            /// the explorer offered; the test expects exactly one entry, with the project's folder
            /// as initial directory.
            /// </summary>
            public List<SaveFileDialogOptions> Offered { get; } = new List<SaveFileDialogOptions>();

            /// <summary>
            /// Answers without user input by joining Folder and the offered initial file name. With
            /// the project saved as mat.mats the test reads mat.csv, so the offered name follows
            /// the project's name.
            /// </summary>
            public string ExecuteFileSaveDialog(SaveFileDialogOptions options)
            {
                Offered.Add(options);
                return Path.Combine(Folder, options.InitialFileName);
            }

            /// <summary>
            /// File.Create truncates an existing file, so a second export to the same path
            /// overwrites it.
            /// </summary>
            public Stream OpenWrite(string path) => File.Create(path);
            public bool FileExists(string path) => File.Exists(path);
            public bool DirectoryExists(string path) => Directory.Exists(path);
            public string CleanFileName(string fileName, string replacement = "") => throw new NotSupportedException();
            public string GetValidPath(string path, string fallbackValue) => throw new NotSupportedException();
            public string[] ExecuteOpenMultipleFilesDialog(OpenFileDialogOptions openFileDialogOptions) => throw new NotSupportedException();
            public string ExecuteOpenFileDialog(OpenFileDialogOptions openFileDialogOptions) => throw new NotSupportedException();
            public Stream OpenRead(string path) => throw new NotSupportedException();
            public bool FileDelete(string path) => throw new NotSupportedException();
            public string BrowseDirectoryDialog(Environment.SpecialFolder rootFolder = Environment.SpecialFolder.MyComputer, string initialPath = null) => throw new NotSupportedException();
            public string ExecuteFileSaveDialog(SaveFileDialogOptions saveFileDialogOptions, out FileExtensionFilter selectedFilter) => throw new NotSupportedException();
            public void WriteAllLines(string path, IEnumerable<string> lines, System.Text.Encoding encoding) => throw new NotSupportedException();
            public void OpenInBrowser(string url) => throw new NotSupportedException();
            public string GetDefaultWebBrowserExePath() => throw new NotSupportedException();
            public string GetDefaultAssociatedApplicationPath(string extension) => throw new NotSupportedException();
            public string ResolveApplicationRelativePath(string relative) => throw new NotSupportedException();
            public string[] GetFiles(string path, string searchPattern, SearchOption searchOption) => throw new NotSupportedException();
            public void WriteAllBytes(string path, byte[] data) => throw new NotSupportedException();
            public string[] GetDirectories(string path) => throw new NotSupportedException();
            public string ReadAllText(string path) => throw new NotSupportedException();
            public byte[] ReadAllBytes(string path) => throw new NotSupportedException();
        }

        /// <summary>
        /// Each test gets its own ExecuteTests: it switches the current directory to a fresh
        /// temporary folder and builds the solver services. Its Dispose restores the directory and
        /// deletes the folder, which is why Dispose below forwards to it.
        /// </summary>
        private readonly ExecuteTests execute = new ExecuteTests();

        public void Dispose() => execute.Dispose();

        /// <summary>Chooses the node as the results tree does and waits for its tables.</summary>
        private static void Show(MatsResultsExplorerViewModel explorer, ResultsContentOption option)
        {
            // Setting SelectedOption starts loading the node's tables; IsBusy is polled because
            // loading may still run when the setter returns.
            explorer.SelectedOption = option;
            // SpinUntil returns false on timeout instead of throwing, so a load that never ends is
            // caught by the assertion below that the chosen option is the shown one.
            SpinWait.SpinUntil(() => !explorer.IsBusy, TimeSpan.FromMinutes(1));
            Assert.Same(option, explorer.ShownContentOption);
        }

        // The explorer made from the solved project shows the tables of the chosen node, and the export
        // writes them into the file the user chooses, offered beside the project under its name.
        [Fact]
        public void ChosenResultsTablesAreShownAndExported()
        {
            // The solve must succeed first: Solve is true only if the solve closed the solver
            // window and the results service holds completed results.
            Assert.True(execute.Solve());
            var reporting = new MatsReportingApplicationContext(new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.ReporterCommands());
            // PrepareModelForReporter fills reporting.Model from the solved input; Refresh below
            // reads that model, so this call has to come first.
            new ReporterDataProvider(reporting, execute.Services.ProjectContext, execute.Services.StorageModelConverter, execute.Tracker, execute.Results, execute.Services.SettingsManager)
                .PrepareModelForReporter(execute.Results.Input, false);
            var files = new Files { Folder = Path.GetDirectoryName(execute.Tracker.CurrentlyLoadedFilePath) };
            var explorer = new MatsResultsExplorerViewModel(files, new MatsReporterFeatureDescriptor(), new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.LoggingExceptionHandler(Logger.Instance), execute.ReportSettings,
                new ViewItemsFactory(execute.Services), execute.Services.DialogService);
            explorer.Refresh(reporting.Model);
            // The content tree is read only after IsRefreshing clears; reading it earlier could
            // find the nodes not yet built.
            SpinWait.SpinUntil(() => !explorer.IsRefreshing, TimeSpan.FromMinutes(1));

            var reactions = explorer.ContentItems.ResultsServiceSumOfReactions.Children.First();
            Show(explorer, reactions);
            // Single also asserts that this node renders exactly one table.
            var table = reactions.Renderer.GridRenderer.Tables.Single();
            Assert.Equal(explorer.TableTitle, reactions.Renderer.Title);

            // CSV export is allowed once a node's tables are shown.
            Assert.True(explorer.ExportCommand.CanExecute(ReportFileFormat.Csv));
            explorer.ExportCommand.Execute(ReportFileFormat.Csv);
            Assert.Equal(files.Folder, files.Offered.Single().InitialDirectory);
            // ReadAllText throws if the export did not write the file under the offered name.
            string csv = File.ReadAllText(Path.Combine(files.Folder, "mat.csv"));
            // The soil row of the sum of reactions: it carries the column load and the slab's weight.
            var soil = table.Rows[table.HeaderRowsCount];
            Assert.Equal("220.000", soil.GetCellText(1));
            // The row's cell texts joined with commas must appear verbatim in the CSV, tying the
            // exported text to the grid's display text.
            Assert.Contains(string.Join(",", Enumerable.Range(0, table.ColumnCount).Select(soil.GetCellText)), csv);
        }
    }
}
