using System;
using System.IO;
using App.Factories;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Storage;
using MeldaZa.CoreAssets.Storage.File.Input;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Application.Commandline;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.Reporting;
using StorageContracts;
using Xunit;
using Point = MeldaZa.CoreAssets.Infrastructure.Data.Point;

namespace Start
{
    public class CommandlineParsingTests
    {
        /// <summary>Any existing file will do as the input here; the parser only checks that it exists.</summary>
        private static readonly string Input = typeof(CommandlineParsingTests).Assembly.Location;

        [Fact]
        public void InputOutputAndReportSwitchesAreRead()
        {
            // Switches match regardless of case ("--RXLS"). --rpdf with no path only sets
            // PdfReportRequested, while the path after --RXLS becomes ExcelReport, and -e asks to
            // reuse existing solver results.
            Assert.True(CommandlineParametersParser.Parse(new[] { "-i", Input, "-o", "out.txt", "-e", "--rpdf", "--RXLS", "r.xlsx" }, out var parameters));

            Assert.Equal(Input, parameters.InputPath);
            Assert.Equal("out.txt", parameters.OutputPath);
            Assert.True(parameters.UseExistingSolverResults);
            Assert.True(parameters.PdfReportRequested);
            Assert.Null(parameters.PdfReport);
            Assert.True(parameters.ExcelReportRequested);
            Assert.Equal("r.xlsx", parameters.ExcelReport);
            Assert.False(parameters.WordReportRequested);
            Assert.False(parameters.XmlTestRequested);
        }

        [Theory]
        [InlineData("-o", "out.txt")]
        [InlineData("-i", "missing.mats")]
        public void MissingInputFails(string option, string value)
        {
            // Fails both when -i is absent and when its file does not exist.
            Assert.False(CommandlineParametersParser.Parse(new[] { option, value }, out _));
        }

        [Fact]
        public void HelpAndStrayArguments()
        {
            // Surrounding spaces and upper case still count as a help call when it stands alone.
            Assert.True(CommandlineParametersParser.IsCallingHelp(new[] { " -H " }));
            // -h among other arguments is not read as a help call.
            Assert.False(CommandlineParametersParser.IsCallingHelp(new[] { "-h", "-i", Input }));
            // A stray positional argument makes parsing fail.
            Assert.False(CommandlineParametersParser.Parse(new[] { "-i", Input, "extra" }, out _));
            // The XML-test switch is found even with a different case.
            Assert.True(CommandlineParametersParser.IsXmlTest(new[] { "-i", Input, "--XmlTest" }));
        }
    }

    public class LicenceTests
    {
        /// <summary>The Sentinel client library is absent here, so no licence is found.</summary>
        [Fact]
        public void ActivationIsRefusedOnThisMachine()
        {
            // Refused both before and after Initialize.
            Assert.False(SoftwareActivatorProxy.DoActivate());
            SoftwareActivatorProxy.Initialize(echoConsole: true);
            try
            {
                Assert.False(SoftwareActivatorProxy.DoActivate());
            }
            finally
            {
                // Released in finally, so no activator state carries into later tests.
                SoftwareActivatorProxy.Release();
            }
        }
    }

    public class CommandlineExecutorTests
    {
        /// <summary>
        /// The executor as the command-line program's resolver builds it (behind the licence),
        /// with its settings file in <paramref name="folder"/>. The 32-bit solver setting spares
        /// the processor query, which needs WMI (not in Mono).
        /// </summary>
        private static ICommandlineExecutor CreateExecutor(string folder)
        {
            var logger = Logger.Instance;
            var settingsProvider = new XMLSettingsProvider(Path.Combine(folder, "settings.xml"), new LocalCacheProvider());
            var settings = new SettingsManager(logger, settingsProvider, settingsProvider) { Force32BitSolver = true };
            // IsCommandline is set on runtime settings before any service below receives them.
            settings.RuntimeSettings.IsCommandline = true;
            var undo = new DefaultUndoManager();
            // The same undo manager is also set globally, so code reaching it through the provider
            // shares the executor's history.
            UndoManagerProvider.UndoManager = undo;
            var reportSettings = new ReportHelpers.MatsReporterSettings(logger, settingsProvider, settingsProvider);
            // Report settings are loaded from the XML file before the solver results service and
            // the executor use them.
            reportSettings.InitializeAllSettings();
            var facade = new ApplicationFacade();
            var converter = new StorageModelConverter(undo, facade);
            // The converter, the project and the undo manager built here are the ones later passed
            // to the executor, so all parts act on one project.
            var project = new ProjectContext(new EmptyProjectProvider(undo, settings, facade), converter, undo);
            var solverResults = new SolverResultsService(undo, new UndoManagerScopeService(), project, reportSettings);
            var reporting = new MatsReportingApplicationContext(new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.ReporterCommands());
            var reporterData = new ReporterDataProvider(reporting, project, converter, new ProjectChangesTracker(undo), solverResults, settings);
            return new CommandlineExecutor(reporterData, solverResults, logger, reporting, reportSettings, new FileSystemService(), facade, settings,
                                           converter, project, undo, new UserDefaultUnitsHelper(settings), new MatsLimits(), new SystemInfoService());
        }

        /// <summary>A 20 ft square slab of the default US model with a 100 kip column load at its centre, saved as a project file.</summary>
        private static void SaveSmallProject(string path)
        {
            var model = ModelFactory.Create(UnitSystem.USCustomary, DesignCodeId.ACI31814);
            var outline = new[] { new Point(0, 0), new Point(20, 0), new Point(20, 20), new Point(0, 20), new Point(0, 0) };
            model.Shapes.Add(new Shape(new[] { new PolygonGeometry(outline, false) }, "Slab1", null) { SlabId = 1 });
            var column = new Node(new Point(10, 10), NodeType.Free);
            column.ConcentratedLoads.Add(new PointLoadAssignment { LoadCase = "A", Pz = 100 });
            model.Nodes.Add(column);
            // The provider is disposed when the block ends, after Save has written the model.
            using (var provider = new FileInputStorageProvider(path))
            {
                // Saving must succeed, or the executor would run on a missing project.
                Assert.True(new ApplicationFacade().StorageFacade.Save(provider, new EmptyMatsStorageCallback(), model, new WriteOptions(false)).Success);
            }
        }

        [Fact]
        public void ProjectFileIsSolvedAndItsReportsWritten()
        {
            string folder = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            string input = Path.Combine(folder, "mat.mats");
            SaveSmallProject(input);
            try
            {
                // Only the CSV report is asked for.
                Assert.True(CommandlineParametersParser.Parse(new[] { "-i", input, "--rcsv" }, out var parameters));

                CreateExecutor(folder).Execute(parameters);

                // Reports are named after the input file: mat.mats gives mat.txt and mat.csv; the
                // text file is read here although only CSV was requested.
                Assert.Contains("mat.mats", File.ReadAllText(Path.Combine(folder, "mat.txt")));
                Assert.Contains("Slab1", File.ReadAllText(Path.Combine(folder, "mat.csv")));
            }
            finally
            {
                // Deletes the folder and everything the run wrote, even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
