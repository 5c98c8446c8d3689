/*
 * Checks that opening the graphical print/export view model of an SI-unit project twice lays out
 * the page both times with 1.0 on every margin. Dialog fills the window, options-control,
 * Word/PDF-page and resolver roles in one object, and the view model receives it for each role.
 * Layout records the margins of every PrintOptions it is asked to lay out, and returns no report.
 * The test builds an SI model into a project and keeps settings in an XML file in a fresh temp
 * folder. It then calls Execute once per open, and waits for each run to record its margins and
 * leave the busy state before the next one starts.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using App.Factories;
using App.ModelMapping;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.Reporting;
using ReportHelpers;
using Telerik.Windows.Controls;
using Xunit;

namespace ReportsTests
{
    /// <summary>The graphical Print/Export dialog of an SI project, opened as the main window opens it.</summary>
    public class GraphicalPrintTests
    {
        /// <summary>The dialog without its XAML: its options panel keeps the options it is shown, as PrintOptionsPanel does.</summary>
        private sealed class Dialog : IReporterWindowView, IPrintOptionsControl, IWordAndPdfReportPage, IDependencyResolver
        {
            /// <summary>
            /// Set only by Initialize; GetOptions dereferences it, so the view model must
            /// initialise the control before reading options back.
            /// </summary>
            private PrintOptions options;

            public event EventHandler PageSetupChanged;

            /// <summary>
            /// Both properties return the dialog itself, so options stored through the control are
            /// the ones the page role sees.
            /// </summary>
            public IPrintOptionsControl PrintOptionsControl => this;
            public IWordAndPdfReportPage WordAndPdfReportPage => this;
            /// <summary>
            /// One viewer made with the dialog; MyPdfViewer hands back this same instance.
            /// </summary>
            public RadPdfViewer Viewer { get; } = new RadPdfViewer();
            public RadPdfViewer MyPdfViewer => Viewer;
            public bool? ShowDialog() => null;
            public void SetViewModel(object viewModel) { }
            public void SetOwner(object owner) { }
            public PrintOptions GetOptions() => options.Clone();
            public void Initialize(PrintOptions printOptions) => options = printOptions;
            public void Update(PrintOptionsSetup setup) { }
            /// <summary>
            /// Every lookup yields default(T), which is null for reference types.
            /// </summary>
            public T Resolve<T>() => default;
            public T Resolve<T>(string name) => default;
        }

        /// <summary>Takes the margins each page layout is given.</summary>
        private sealed class Layout : ReportGeneratorBase
        {
            /// <summary>
            /// A concurrent queue, because the test reads Count while a generation may still be
            /// running off the test thread.
            /// </summary>
            public ConcurrentQueue<PageMarginsSpecification> Margins { get; } = new ConcurrentQueue<PageMarginsSpecification>();

            public ReportResult Generate(GraphicalReportArgs documentContentOptions, PrintOptions printOptions)
            {
                // Records the margins only; the null result means no document is produced.
                Margins.Enqueue(printOptions.Margins);
                return null;
            }
        }

        // Every open lays the page out with the margins the user set (1 in by default), however often it opens.
        [Fact]
        public void EachOpenOfAnSIProjectLaysOutTheSameMarginsInInches()
        {
            // A unique folder per run ("N" gives 32 hex digits, no hyphens), so no earlier
            // settings file is read.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N"))).FullName;
            var provider = new XMLSettingsProvider(Path.Combine(folder, "settings.xml"), new LocalCacheProvider());
            var project = new Program.Tests.ProductModel.ProductModelTests().Project();
            project.SetModel(new StorageModelConverter(new DefaultUndoManager(), new ApplicationFacade()).Convert(ModelFactory.Create(UnitSystem.SIMetric, DesignCodeId.ACI31814)), false);
            var dialog = new Dialog();
            // The one dialog object is passed both as the window view and as the resolver; the
            // dialog service is disabled, so no message box can block the run.
            var print = new MatsGraphicalReporterMainWindowViewModel(dialog, dialog, Logger.Instance, project, new MatsReporterSettings(Logger.Instance, provider, provider),
                new FileSystemService(), new MeldaZa.CoreAssets.GUI.Reporter.Core.Application.LoggingExceptionHandler(Logger.Instance), new DialogService(null) { Enabled = false }, new AppInfoProvider());
            var layout = new Layout();

            // A second open reads back whatever the first stored as the user's options, which is
            // why a single run would not be enough.
            for (int open = 1; open <= 2; open++)
            {
                // The enum cast converts by underlying value from the model's unit system to the
                // reporter's.
                print.Execute(layout, new GraphicalReportArgs { UnitSystem = (ReporterUnitsSystem)project.Model.ModelInfo.UnitSystem });
                // Each open lays the page out and stores its options as the user's.
                Assert.True(SpinWait.SpinUntil(() => layout.Margins.Count == open && !print.IsBusy, TimeSpan.FromSeconds(30)));
            }

            // Each recorded margin must have Left, Top, Right and Bottom all 1.0, so a second open
            // that laid out other values fails here.
            Assert.All(layout.Margins, m => Assert.Equal(new[] { 1.0, 1.0, 1.0, 1.0 }, new[] { m.Left, m.Top, m.Right, m.Bottom }));
        }
    }
}
