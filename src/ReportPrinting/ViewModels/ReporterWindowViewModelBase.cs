/*
 * Runs a modal print and export window for graphical reports. Execute stores the generator and
 * arguments, resets the viewer and the shared result, starts generation, shows the window modally,
 * then writes the chosen action back to settings and returns the result. Generation runs on a
 * worker task after a one-second delay, and viewer and busy updates are posted back to the
 * application thread; each page-setup change starts generation again. The viewer's scale is saved
 * before it is cleared and restored when the next document arrives. Print and export stay disabled
 * until a generator result exists, and subclasses fill in the print options before the first
 * generation.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Views;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Rendering.Paged.WordPdf;
using ReportViewing;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Printing;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;
using Localization = MeldaZa.CoreAssets.GUI.Reporter.Core.Resources.Localization;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed;
using Telerik.Windows.Documents.Fixed.UI;

namespace ReportPrinting.ViewModels
{
    internal abstract class ReporterWindowViewModelBase : BaseViewModel<IReporterWindowView>, IPrintableReporterWindow
    {
        #region Private Fields

        /// <summary>
        /// Keeps the viewer's scale and scale mode between documents, plus whether the next loaded
        /// document is the first one.
        /// </summary>
        private readonly DocumentViewState _state              = new DocumentViewState();

        /// <summary>
        /// One instance is reset and returned by every Execute call, so callers get the same object
        /// each time.
        /// </summary>
        private readonly GraphicalReportResult _result         = new GraphicalReportResult();

        private readonly IFileSystemService _fileSystem;

        private readonly IExceptionHandler _exceptionHandler;

        private readonly IDialogService _dialogService;

        private readonly IApplicationInfoProvider _appInfo;

        private          string         _windowTitle;

        private          GraphicalReporterResultActionType _action;

        /// <summary>
        /// Set by SetParameters. GetPrintOptions and the export path read it, so it must be set
        /// before the first generation starts.
        /// </summary>
        private GraphicalReportArgs _parameters;

        readonly private DelegateCommand _printCommand;

        readonly private DelegateCommand _exportCommand;

        readonly private IReporterSettingsProvider? _settingsManager;

        /// <summary>
        /// Set by Execute and used by the worker task in GenerateReport.
        /// </summary>
        private ReportGeneratorBase? _generator;

        private string          _generatingBusyMessage = Localization.StringGeneratingReport.Dots();

        #endregion

        #region .Ctors

        /// <summary>
        /// Throws ArgumentNullException for any null dependency. It also subscribes to events on
        /// View, so the view must already expose its print options control and its Word/PDF page.
        /// </summary>
        protected ReporterWindowViewModelBase(IDependencyResolver dependencyResolver, IReporterWindowView view, ILogger logger, IReporterSettingsProvider settingsManager, IFileSystemService fileSystem, IExceptionHandler exceptionHandler, IDialogService dialogService, IApplicationInfoProvider applicationInfoProvider) : base(dependencyResolver, view, logger)
        {
            _settingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));

            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _exceptionHandler = exceptionHandler ?? throw new ArgumentNullException(nameof(exceptionHandler));

            _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));

            _appInfo = applicationInfoProvider ?? throw new ArgumentNullException(nameof(applicationInfoProvider));

            _printCommand = new DelegateCommand(ExecutePrintCommand, CanExecutePrintCommand);

            _exportCommand       = new DelegateCommand(ExecuteExportCommand, CanExecuteExportCommand);

            View.PrintOptionsControl.PageSetupChanged += PrintOptionsControl_PageSetupChanged;

            View.WordAndPdfReportPage.Viewer.DocumentChanged += Viewer_DocumentChanged;

            View.WordAndPdfReportPage.Viewer.ScaleModeChanged += Viewer_ScaleModeChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A change re-evaluates the commands because export behaviour depends on the action.
        /// Execute starts it from the stored setting and saves it back when the window closes.
        /// </summary>
        public GraphicalReporterResultActionType SelectedAction
        {
            get => _action;
            set
            {
                if (_action != value)
                {
                    RaisePropertyChanging(nameof(SelectedAction));
                    _action = value;
                    InvalidateCommands();
                    RaisePropertyChanged(nameof(SelectedAction));
                }
            }
        }

        public string WindowTitle
        {
            get => _windowTitle;
            private set
            {
                if (_windowTitle != value)
                {
                    RaisePropertyChanging(nameof(WindowTitle));
                    _windowTitle = value;
                    RaisePropertyChanged(nameof(WindowTitle));
                }
            }
        }
        #endregion

        #region IPrintableReporterWindow Members
        
        public DelegateCommand PrintCommand => _printCommand;

        public DelegateCommand ExportCommand => _exportCommand;

        private ReportResult? _generatorResult = null;

        /// <summary>
        /// Each assignment re-evaluates whether Print and Export can run, even when the value is
        /// unchanged. It is assigned from the worker task in GenerateReport.
        /// </summary>
        public ReportResult? GeneratorResult
        {
            get => _generatorResult;
            private set
            {
                _generatorResult = value;
                InvalidateCommands();
            }
        }

        private bool _isBusy = false;

        /// <summary>
        /// Drives the busy indicator and re-evaluates the commands whenever it flips.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            private set
            {
                if (_isBusy != value)
                {
                    RaisePropertyChanging(nameof(IsBusy));
                    _isBusy = value;
                    InvalidateCommands();
                    RaisePropertyChanged(nameof(IsBusy));
                }
            }
        }

        private string? _busyMessage = null;

        public string? BusyMessage
        {
            get => _busyMessage;
            private set
            {
                if (_busyMessage != value)
                {
                    RaisePropertyChanging(nameof(BusyMessage));
                    _busyMessage = value;
                    RaisePropertyChanged(nameof(BusyMessage));
                }
            }
        }

        public GraphicalReportResult Result => _result;

        /// <summary>
        /// Message shown while a report is generated. Subclasses can override it.
        /// </summary>
        protected virtual string GeneratingBusyMessage { get => _generatingBusyMessage; set => _generatingBusyMessage = value; }

        /// <summary>
        /// The order matters. The viewer is cleared first so its current scale is saved, and the
        /// result is reset so an action from an earlier call does not carry over. SetParameters
        /// must run before InitiateGenerateReport because GetPrintOptions reads the stored
        /// arguments. ShowDialog blocks until the window closes, and only then is the selected
        /// action persisted.
        /// </summary>
        public virtual GraphicalReportResult Execute(ReportGeneratorBase generator, GraphicalReportArgs parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            _generator = generator ?? throw new ArgumentNullException(nameof(generator));

            GeneratorResult = null;

            ClearReportViewer(View.WordAndPdfReportPage.MyPdfViewer);

            SelectedAction = _settingsManager.GraphicalReporterResultActionType;

            // A window closed without using Add to report returns the None action with no print
            // options.
            _result.ResultAction = GraphicalReporterResultActionType.None;
            _result.PrintOptions = null;

            SetParameters(parameters);

            InitiateGenerateReport();

            View.ShowDialog();

            _settingsManager.GraphicalReporterResultActionType = SelectedAction;

            return _result;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The handler assumes the sender is a RadPdfViewer. When the user returns to Normal scale
        /// mode, the viewer is switched to the presenter registered as FixedDocumentPagesPresenter.
        /// </summary>
        private void Viewer_ScaleModeChanged(object? sender, EventArgs e)
        {
            RadPdfViewer pdfViewer = (RadPdfViewer)sender;

            if (pdfViewer.ScaleMode == ScaleMode.Normal)
            {
                pdfViewer.FixedDocumentPresenter =
                    pdfViewer.GetRegisteredPresenter("FixedDocumentPagesPresenter");
            }
        }

        /// <summary>
        /// Events from other viewers are ignored, and so are null documents, such as the one set
        /// when the viewer is cleared. The rescale is posted to the application thread and runs in
        /// a later dispatcher pass. The first document is fitted to the page; later ones get the
        /// saved scale or fit mode back. Any failure is logged and not rethrown.
        /// </summary>
        private void Viewer_DocumentChanged(object? sender, Telerik.Windows.Documents.Fixed.DocumentChangedEventArgs e)
        {
            RadPdfViewer pdfViewer = View.WordAndPdfReportPage.Viewer;

            if (pdfViewer == sender && e.NewDocument != null)
            {
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    try
                    {
                        if (_state.IsFirstDocumentChange)
                        {
                            pdfViewer.CommandDescriptors.FitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor
                                .Command.Execute(null);

                            _state.IsFirstDocumentChange = false;
                        }
                        else
                        {
                            if (_state.ScaleMode == ScaleMode.Normal)
                            {
                                // A saved scale of zero or less means no scale was captured, so
                                // the viewer keeps its own.
                                if (_state.Scale > 0.0)
                                {
                                    pdfViewer.ScaleFactor = _state.Scale;
                                }
                            }
                            else if (_state.ScaleMode == ScaleMode.FitToWidth)
                            {
                                pdfViewer.CommandDescriptors.FitToWidthFixedDocumentPagesPresenterCommandDescriptor
                                    .Command.Execute(null);
                            }
                            else if (_state.ScaleMode == ScaleMode.FitToPage)
                            {
                                pdfViewer.CommandDescriptors.FitToPageFixedDocumentSinglePageViewPresenterCommandDescriptor
                                    .Command.Execute(null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LoggingLevel.Error, ex);
                    }
                });
            }
        }

        /// <summary>
        /// Any page setup change regenerates the report with the new options.
        /// </summary>
        private void PrintOptionsControl_PageSetupChanged(object? sender, EventArgs e)
        {
            InitiateGenerateReport();
        }

        #endregion

        #region Non-Public Methods

        /// <summary>
        /// Does nothing when no document is loaded, so the state saved from the previous document
        /// stays in place. Otherwise it saves the scale and mode before clearing, for
        /// Viewer_DocumentChanged to restore.
        /// </summary>
        private void ClearReportViewer(RadPdfViewer viewer)
        {
            if (viewer.DocumentSource == null)
            {
                return;
            }

            _state.Scale = viewer.ScaleFactor;
            _state.ScaleMode = viewer.ScaleMode;

            viewer.DocumentSource = null;
            viewer.Document = null;
        }

        /// <summary>
        /// Posted to the application thread because it is reached from property setters that run on
        /// the worker task, such as GeneratorResult.
        /// </summary>
        private void InvalidateCommands()
        {
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                PrintCommand.InvalidateCanExecute();
                ExportCommand.InvalidateCanExecute();
            });
        }

        /// <summary>
        /// Reads the view's controls, so it must run on the application thread;
        /// PrintCommandImplementation uses the dispatcher for this. The margins are cloned with a
        /// flag that is true for English units and copied back into the options. Font info comes
        /// from the report font size saved in settings.
        /// </summary>
        private PrintOptions GetPrintOptions()
        {
            PrintOptions printOptions          = View.PrintOptionsControl.GetOptions();
            PageMarginsSpecification  currentMargins = printOptions.Margins.Clone(_parameters.UnitSystem == ReporterUnitsSystem.English);

            printOptions.Margins.CopyFrom(currentMargins);

            printOptions.FontInfo = ReportFontSizeInfoProvider.Instance.Get(_settingsManager.ReportFontSize);

            return printOptions;
        }

        /// <summary>
        /// Runs on a worker task. The options are saved to settings before generating. On success
        /// the viewer gets a PDF source, or stays empty if the result has no PDF. On failure the
        /// viewer is cleared and the error goes to the exception handler; both paths clear the busy
        /// flag on the application thread.
        /// </summary>
        private void GenerateReport(PrintOptions printOptions)
        {
            try
            {
                _settingsManager.SetPrinterOptions(printOptions, PrintOptionsFlag.Graphical);

                GeneratorResult = _generator!.Generate(_parameters, printOptions);

                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    IsBusy = false;
                    View.WordAndPdfReportPage.Viewer.DocumentSource =
                            GeneratorResult?.PdfReport != null
                                ? new PdfDocumentSource(GeneratorResult.PdfReport)
                                : null;
                });
            }
            catch (Exception ex)
            {
                LayoutHelper.BeginInvokeOnApplicationThread(() =>
                {
                    IsBusy = false;
                    View.WordAndPdfReportPage.Viewer.DocumentSource = null;
                    _exceptionHandler.Handle(Strings.StringCouldNotGenerateTheReport.Dot(), ex);
                });
            }
        }

        /// <summary>
        /// The busy state is set and the options are read on the calling thread before any delay.
        /// The generation itself is started on a task after one second.
        /// </summary>
        private void InitiateGenerateReport()
        {
            BusyMessage          = GeneratingBusyMessage;
            IsBusy               = true;
            PrintOptions printOptions = GetPrintOptions();

            LayoutHelper.DelayOperation(TimeSpan.FromSeconds(1),
                () => Task.Factory.StartNew(() => GenerateReport(printOptions)));
        }

        /// <summary>
        /// The try/catch covers the whole body of this async void handler, so print failures go to
        /// the exception handler, and finally always clears the busy flag.
        /// </summary>
        private async void ExecutePrintCommand(object? parameter)
        {
            try
            {
                IsBusy = true;
                BusyMessage = Strings.StringPrinting.Dots();

                // The work moves off the application thread, and PrintCommandImplementation uses
                // the dispatcher only to read the options.
                await Task.Factory.StartNew(PrintCommandImplementation);
            }
            catch (Exception ex)
            {
                _exceptionHandler.Handle(Strings.StringCouldNotPrintTheReport.Dot(), ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
            
        /// <summary>
        /// Becomes false again at the start of each Execute, because the generator result is
        /// cleared there.
        /// </summary>
        private bool CanExecutePrintCommand(object? parameter)
        {
            return GeneratorResult != null;
        }

        /// <summary>
        /// Add to report only records the options and action in Result, which Execute returns after
        /// the window closes, then shows a message with a one-second TimeSpan. Both save actions
        /// use the file export and Send to clipboard uses the clipboard path. Any other action,
        /// such as None, does nothing.
        /// </summary>
        private void ExecuteExportCommand(object? parameter)
        {
            switch (SelectedAction)
            {
                case GraphicalReporterResultActionType.AddToReport:
                    Result.PrintOptions = GetPrintOptions();
                    Result.ResultAction = GraphicalReporterResultActionType.AddToReport;
                    _dialogService.Show(TimeSpan.FromSeconds(1), View as Window, Strings.StringDiagramAddedToReport.Dot(),
                        _appInfo.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Information,
                        MessageBoxResult.OK, MessageBoxOptions.None);
                    break;
                case GraphicalReporterResultActionType.SaveToFileBpm:
                case GraphicalReporterResultActionType.SaveToFileEmf:
                    StartExportToFile();
                    break;
                case GraphicalReporterResultActionType.SendToClipboard:
                    StartCopyToClipboard();
                    break;
            }
        }
        
        private bool CanExecuteExportCommand(object? parameter)
        {
            return GeneratorResult != null;
        }

        /// <summary>
        /// Renders the generated document to PNG in memory, then loads it into a bitmap for the
        /// clipboard. Failures go to the exception handler.
        /// </summary>
        private void StartCopyToClipboard()
        {
            try
            {
                using var stream = new System.IO.MemoryStream();

                DocumentHelper.SaveAsImage(GeneratorResult!.Document, stream, Aspose.Words.SaveFormat.Png, 2, null);
                
                // Rewinds the stream so the bitmap decoder reads the PNG from its first byte, not
                // from the end where writing stopped.
                stream.SeekToBegin();

                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.StreamSource = stream;
                bmp.CacheOption = BitmapCacheOption.None;
                bmp.EndInit();

                Clipboard.SetImage(bmp);

                _dialogService.Show(Strings.StringDiagramHasBeenCopiedToClipboard.Dot(),
                    MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                _exceptionHandler.Handle(Strings.StringCouldNotCopyTheReport.Dot(), ex);
            }
        }

        /// <summary>
        /// filePath is declared outside the try so the error message can name it. It is still empty
        /// if the failure happens before the dialog returns.
        /// </summary>
        private void StartExportToFile()
        {
            string          filePath = string.Empty;

            try
            {
                FileExtensionFilter[] extensionFilters = 
                    SelectedAction == GraphicalReporterResultActionType.SaveToFileEmf
                        ? new[] {new FileExtensionFilter(Strings.StringEMFFiles, "emf")}
                        : new[] { new FileExtensionFilter(Strings.StringBMPFiles, "bmp") };

                // Starts in the folder of the report's file, or in the Personal folder when there
                // is no path; if that folder is missing, the Desktop is used.
                string initialDirectory = string.IsNullOrWhiteSpace(_parameters.FilePath)
                    ? Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                    : Path.GetDirectoryName(_parameters.FilePath);

                // avoid folder not found
                if (!_fileSystem.DirectoryExists(initialDirectory))
                {
                    // reset to desktop if that's not available
                    initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }

                // If the file exists, only its name is kept and the extension is swapped. For
                // example, with a stored path of C:\Work\plan.xyz and the BMP action, the
                // suggestion is plan.bmp. Otherwise the stored path is used as it is, and a blank
                // one becomes Untitled.
                string initialFileName = _fileSystem.FileExists(_parameters.FilePath)
                    ? Path.ChangeExtension(
                        Path.GetFileName(_parameters.FilePath), 
                        extensionFilters[0].Extension)
                    : _parameters.FilePath;

                if (string.IsNullOrWhiteSpace(initialFileName))
                {
                    initialFileName = Strings.StringUntitled;
                }

                var saveFileDialog = new SaveFileDialogOptions(extensionFilters, extensionFilters[0].Extension, initialDirectory)
                {
                    InitialFileName = initialFileName
                };

                // An empty result means the dialog was cancelled, and nothing is written.
                filePath = _fileSystem.ExecuteFileSaveDialog(saveFileDialog, out _);

                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    using (System.IO.Stream stream = _fileSystem.OpenWrite(filePath))
                    {
                        // The Bpm action writes BMP; every other action that reaches this point,
                        // which is only SaveToFileEmf, writes EMF.
                        Aspose.Words.SaveFormat format = SelectedAction ==
                            GraphicalReporterResultActionType.SaveToFileBpm
                                ? Aspose.Words.SaveFormat.Bmp
                                : Aspose.Words.SaveFormat.Emf;

                        DocumentHelper.SaveAsImage(GeneratorResult!.Document, stream, format, 3, null);
                    }

                    _dialogService.Show(Strings.StringDiagramExportedSuccesfully.Dot(),
                        MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                _exceptionHandler.Handle(Strings.StringCouldNotExportTheFileX.FormatText(filePath).Dot(), ex);
            }
        }

        #endregion

        #region Initializing

        /// <summary>
        /// The arguments are stored first because InitializePrintOptions and the later
        /// GetPrintOptions call depend on them. The view is bound and given its owner before the
        /// subclass sets up the options.
        /// </summary>
        private void SetParameters(GraphicalReportArgs parameters)
        {
            _parameters      = parameters;

            View.SetViewModel(this);
            View.SetOwner(parameters.WindowOwner);

            InitializePrintOptions();

            // The title uses only the file name, for example plan.xyz from C:\Work\plan.xyz, or
            // Untitled when there is no path.
            WindowTitle = "Print / Export ".Hyphen(true) + (string.IsNullOrWhiteSpace(parameters.FilePath) ? Strings.StringUntitled : Path.GetFileName(parameters.FilePath));
        }

        /// <summary>
        /// Called during every Execute, after the view is bound and before the first generation, so
        /// the print options control is ready when GetPrintOptions reads it.
        /// </summary>
        protected abstract void InitializePrintOptions();

        #endregion

        #region Printing

        /// <summary>
        /// Runs on a worker task. Reading the options blocks on the application thread's dispatcher
        /// because they come from view controls.
        /// </summary>
        private void PrintCommandImplementation()
        {
            Aspose.Words.Document document = GeneratorResult!.Document;
            PrintOptions printOptions = Application.Current.Dispatcher.Invoke(() => GetPrintOptions());
            AsposeDocumentPrinter.PrintDocument(document, printOptions);
        } 
        #endregion
    }
}
