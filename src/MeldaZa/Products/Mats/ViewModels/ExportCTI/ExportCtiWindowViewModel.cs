/*
 * Collects export options for columns and piles in a modal dialog, validates them, runs an
 * exporter over the current solver results and writes each produced element as an ASCII .cti file.
 * Show builds a CtiHelper for the model's unit system, fills the bar-set groups and restores the
 * last saved settings, converting units or switching bar-set group when the model differs from
 * what was saved. The property setters validate through ValidateProperty, ValidateNoOfBars and
 * ValidateBarSize, which record errors per property name. A rejected value leaves the backing
 * field unchanged, but the count and index setters keep it in a lastEntered field so a run-option
 * switch can re-check it. ExecuteExportCommand re-validates, snapshots the properties into
 * RebarDesignSettings, exports, writes the files, reports warnings and a file count, then saves
 * settings and closes. CtiHelper must exist before the Fc, Fy or ClearCover setters run, because
 * ValidateProperty calls it.
 */
using CtiExport;
using MeldaZa.CoreAssets;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.CTI;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.CoreAssets.Units.Formatters;
using MeldaZa.CoreAssets.Units.Validation;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using Alphaleonis.Win32.Filesystem;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.ViewModels.ExportCTI
{
    /// <summary>
    /// Show clears and refills the groups and re-applies stored settings, so each Show on this
    /// instance starts from the saved settings rather than from earlier unsaved edits.
    /// </summary>
    internal sealed class ExportCtiWindowViewModel : MatsViewModelBase<IExportCTIWindowView>, INotifyPropertyChanged, IViewModel<IExportCTIWindowView>, IExportCTIWindowViewModel
    {
        private readonly IViewModelServices services;
        private readonly ISolverResultsService solverResultsService;
        private readonly IDefaultBarSetWindowViewModel defaultBarSetWindowViewModel;
        private readonly IFileSystemService fileSystemService;
        private readonly IProjectChangesTracker projectChangesTracker;
        private readonly ISettingsManager settingsManager;
        /// <summary>
        /// These defaults only hold until ApplySettings overwrites them from the stored settings
        /// during Show.
        /// </summary>
        private bool areColumnsChecked = true;
        private bool arePilesChecked = true;
        /// <summary>
        /// Created anew on every Show from the model's unit system; it supplies the Fc, Fy and
        /// clear cover validation and the first-run defaults.
        /// </summary>
        private CtiHelper ctiHelper;
        private double clearCover;
        private int minNoOfBars;
        private int maxNoOfBars;
        private bool isEliminateDuplicateLoadsChecked = true;
        /// <summary>
        /// Both bar size values are indices into SelectedBarSetGroup.Items, not bar sizes
        /// themselves.
        /// </summary>
        private int minBarSizeIndex;
        private int maxBarSizeIndex;
        private BarSetGroupViewModel selectedBarSetGroup;
        private double fc;
        private double fy;
        private CtiRunOption selectedRunOption;
        /// <summary>
        /// Counts exports in progress; CloseWithEscape is switched back on only when this drops
        /// back to zero.
        /// </summary>
        private int cancelCounter;

        public IUnitValueFormatter NoOfBarsUnitValueFormatter { get; } = new FloatingPointUnitValueFormatter(0);

        /// <summary>
        /// Emptied and refilled on every Show; SelectSetGroup searches this collection, so it must
        /// be filled before settings are applied.
        /// </summary>
        public RadObservableCollection<BarSetGroupViewModel> BarSetGroups { get; } = new RadObservableCollection<BarSetGroupViewModel>();

        /// <summary>
        /// Only stores dependencies and wires the commands; no model data is read here, because
        /// that happens in Show on the application thread.
        /// </summary>
        public ExportCtiWindowViewModel(Lazy<IExportCTIWindowView> view, IViewModelServices services,
                                        IDefaultBarSetWindowViewModel defaultBarSetWindowViewModel, ISolverResultsService solverResultsService, IFileSystemService fileSystemService,
                                        IProjectChangesTracker projectChangesTracker, ISettingsManager settingsManager) : base(view, services)
        {
            this.services = services;
            this.defaultBarSetWindowViewModel = defaultBarSetWindowViewModel;
            this.solverResultsService = solverResultsService;
            this.fileSystemService = fileSystemService;
            this.projectChangesTracker = projectChangesTracker;
            this.settingsManager = settingsManager;
            OpenDefaultBarSetsCommand = new DelegateCommand(ExecuteOpenDefaultBarSetsCommand);
            CloseCommand = new DelegateCommand(ExecuteCloseCommand);
            ExportCommand = new DelegateCommand(ExecuteExportCommand);
        }

        public string WindowTitle => Strings.StringExportToSpColumn;

        public double Fc
        {
            get => this.fc;
            set
            {
                // A value that CtiHelper rejects leaves the field unchanged and records an error
                // under "Fc"; the same pattern applies to Fy and ClearCover below.
                if (ValidateProperty(nameof(Fc), value))
                {
                    RaisePropertyChanging(nameof(Fc));
                    this.fc = value;
                    RaisePropertyChanged(nameof(Fc));
                }
            }
        }

        public double Fy
        {
            get => this.fy;
            set
            {
                if (ValidateProperty(nameof(Fy), value))
                {
                    RaisePropertyChanging(nameof(Fy));
                    this.fy = value;
                    RaisePropertyChanged(nameof(Fy));
                }
            }
        }

        public DelegateCommand OpenDefaultBarSetsCommand { get; }

        public DelegateCommand CloseCommand { get; }

        public DelegateCommand ExportCommand { get; }

        public double ClearCover
        {
            get => this.clearCover;
            set
            {
                if (ValidateProperty(nameof(ClearCover), value))
                {
                    RaisePropertyChanging(nameof(ClearCover));
                    this.clearCover = value;
                    RaisePropertyChanged(nameof(ClearCover));
                }
            }
        }

        /// <summary>
        /// Derived from SelectedRunOption, which raises the change notification for this property
        /// itself.
        /// </summary>
        public bool IsInvestigationChecked => SelectedRunOption == CtiRunOption.Investigation;

        /// <summary>
        /// Not validated here; ExecuteExportCommand refuses to export when both this and
        /// ArePilesChecked are false.
        /// </summary>
        public bool AreColumnsChecked
        {
            get => this.areColumnsChecked;
            set
            {
                if (this.areColumnsChecked != value)
                {
                    RaisePropertyChanging(nameof(AreColumnsChecked));
                    this.areColumnsChecked = value;
                    RaisePropertyChanged(nameof(AreColumnsChecked));
                }
            }
        }

        public bool ArePilesChecked
        {
            get => this.arePilesChecked;
            set
            {
                if (this.arePilesChecked != value)
                {
                    RaisePropertyChanging(nameof(ArePilesChecked));
                    this.arePilesChecked = value;
                    RaisePropertyChanged(nameof(ArePilesChecked));
                }
            }
        }

        /// <summary>
        /// Holds the last value typed, even one that was rejected, so that
        /// ValidateRunOptionDependentProperties re-checks what is on screen rather than the older
        /// accepted value.
        /// </summary>
        private int lastEnteredMinNoOfBars;
        public int MinNoOfBars
        {
            get => this.minNoOfBars;
            set
            {
	            // Recorded before validation. Typing 6, for example, fails the multiple-of-4 rule,
	            // so minNoOfBars keeps its old value while this field holds 6.
	            this.lastEnteredMinNoOfBars = value;
                if (ValidateNoOfBars(nameof(MinNoOfBars), value))
                {
                    RaisePropertyChanging(nameof(MinNoOfBars));
                    this.minNoOfBars = value;
                    RaisePropertyChanged(nameof(MinNoOfBars));
                }
            }
        }

        /// <summary>
        /// Same role for the maximum count: it keeps the rejected entry for a later re-check.
        /// </summary>
        private int lastEnteredMaxNoOfBars;
        public int MaxNoOfBars
        {
            get => this.maxNoOfBars;
            set
            {
	            this.lastEnteredMaxNoOfBars = value;
                // In Design mode this is compared against the stored minNoOfBars, not against
                // lastEnteredMinNoOfBars.
                if (ValidateNoOfBars(nameof(MaxNoOfBars), value))
                {
                    RaisePropertyChanging(nameof(MaxNoOfBars));
                    this.maxNoOfBars = value;
                    RaisePropertyChanged(nameof(MaxNoOfBars));
                }
            }
        }

        public bool IsEliminateDuplicateLoadsChecked
        {
            get => this.isEliminateDuplicateLoadsChecked;
            set
            {
                if (this.isEliminateDuplicateLoadsChecked != value)
                {
                    RaisePropertyChanging(nameof(this.IsEliminateDuplicateLoadsChecked));
                    this.isEliminateDuplicateLoadsChecked = value;
                    RaisePropertyChanged(nameof(this.IsEliminateDuplicateLoadsChecked));
                }
            }
        }

        /// <summary>
        /// Keeps the last typed minimum index, accepted or not, for re-validation when the run
        /// option changes.
        /// </summary>
        private int lastEnteredMinBarIndex;
        public int MinBarSizeIndex
        {
            get => this.minBarSizeIndex;
            set
            {
	            this.lastEnteredMinBarIndex = value;
                // ValidateBarSize takes the value first and the name second, which is the reverse
                // of ValidateNoOfBars.
                if (ValidateBarSize(value, nameof(MinBarSizeIndex)))
                {
                    RaisePropertyChanging(nameof(MinBarSizeIndex));
                    this.minBarSizeIndex = value;
                    RaisePropertyChanged(nameof(MinBarSizeIndex));
                }
            }
        }
        /// <summary>
        /// Keeps the last typed maximum index for the same re-check.
        /// </summary>
        private int lastEnteredMaxBarIndex;
        public int MaxBarSizeIndex
        {
            get => this.maxBarSizeIndex;
            set
            {
	            this.lastEnteredMaxBarIndex = value;
                if (ValidateBarSize(value, nameof(MaxBarSizeIndex)))
                {
                    RaisePropertyChanging(nameof(MaxBarSizeIndex));
                    this.maxBarSizeIndex = value;
                    RaisePropertyChanged(nameof(MaxBarSizeIndex));
                }
            }
        }

        /// <summary>
        /// Picking a group also loads that group's stored min and max indices from settings, when
        /// an entry for it exists.
        /// </summary>
        public BarSetGroupViewModel SelectedBarSetGroup
        {
            get => this.selectedBarSetGroup;
            set
            {
                if (this.selectedBarSetGroup != value)
                {
                    RaisePropertyChanging(nameof(SelectedBarSetGroup));
                    this.selectedBarSetGroup = value;
                    RaisePropertyChanged(nameof(SelectedBarSetGroup));

                    if (value != null)
                    {
                        // Stored bar size ranges are kept per group and matched on the BarSetGroup
                        // enum value; if no entry exists, the current indices are left as they
                        // were.
                        var barSizeSettings = settingsManager.CtiExportSettings.BarSizeSettings.FirstOrDefault(item => item.BarSetGroup == value.BarSetGroup);

                        if (barSizeSettings != null)
                        {
	                        // Both fields are written directly, bypassing the setters. Going
	                        // through the setters one at a time would check the new minimum
	                        // against the old maximum. With a stored pair of 5..8 and a current
	                        // max of 3, for example, setting the min first would fail.
	                        this.lastEnteredMinBarIndex = this.minBarSizeIndex = barSizeSettings.MinBarSizeIndex;
	                        this.lastEnteredMaxBarIndex = this.maxBarSizeIndex = barSizeSettings.MaxBarSizeIndex;

                            RaisePropertyChanged(nameof(this.MinBarSizeIndex));
                            // The new pair replaces both values at once, so any error left from
                            // the previous group's indices no longer applies.
                            RemoveError(nameof(this.MinBarSizeIndex));

                            RaisePropertyChanged(nameof(this.MaxBarSizeIndex));
                            RemoveError(nameof(this.MaxBarSizeIndex));
                        }
                    }
                }
            }
        }

        public CtiHelper CtiHelper
        {
            get => this.ctiHelper;
            // Only Show assigns this; it raises PropertyChanged but not PropertyChanging.
            private set
            {
                if (this.ctiHelper != value)
                {
                    this.ctiHelper = value;
                    RaisePropertyChanged(nameof(CtiHelper));
                }
            }
        }

        public CtiRunOption SelectedRunOption
        {
            get => this.selectedRunOption;
            set
            {
                if (this.selectedRunOption != value)
                {
                    RaisePropertyChanging(nameof(SelectedRunOption));
                    this.selectedRunOption = value;

                    // Runs before the re-validation below, so that an edit still open in the view
                    // is settled through the setters first.
                    this.services.MouseAndKeyboard.CommitOrCancelEdition(View, checkAllErrorsByDefault: true);

                    // Switching to Investigation drops the max-value errors. Switching to Design
                    // re-checks max against min using the last entered values.
                    ValidateRunOptionDependentProperties();

                    RaisePropertyChanged(nameof(SelectedRunOption));
                    // IsInvestigationChecked has no setter of its own, so its change must be
                    // raised here.
                    RaisePropertyChanged(nameof(IsInvestigationChecked));
                }
            }
        }

        /// <summary>
        /// Queued onto the application thread. The order inside matters: CtiHelper comes first,
        /// because the setters in LoadSettings validate through it. The groups are filled before
        /// LoadSettings, because SelectSetGroup looks in them. ClearErrors runs after, so nothing
        /// raised while applying defaults or converted values is shown when the dialog opens.
        /// </summary>
        public void Show()
        {
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                // Taken from the solver input's model info; this unit system also decides the
                // defaults and conversions in LoadSettings.
                var unitSystem = this.solverResultsService.Input.ModelInfo.UnitSystem;
                 CtiHelper = new CtiHelper(unitSystem);

                BarSetGroups.Clear();
                BarSetGroups.AddRange(GetBarSetGroups());
                LoadSettings();
                ClearErrors();
                View.ShowDialog();
            });
        }

        protected override void OnViewInitialized(IExportCTIWindowView view)
        {
            base.OnViewInitialized(view);

            // Hooked once when the view is initialized, so the edit is cancelled however the
            // window gets closed.
            view.Closing += View_Closing;
        }

        private void View_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any edit still open is cancelled rather than committed, so a half-typed value never
            // reaches a setter while the window closes.
            this.services.MouseAndKeyboard.CancelEdition(View, forceLostFocusBinding: true);
        }

        /// <summary>
        /// Takes a snapshot of the current property values for the exporter. FileName is the loaded
        /// project's file name with its extension. BarSetIndex is the integer value of the selected
        /// group's enum, so SelectedBarSetGroup must not be null here.
        /// </summary>
        private RebarDesignSettings ProvideCtiExportOptions()
        {
            var options = new RebarDesignSettings
            {
                FileName = Alphaleonis.Win32.Filesystem.Path.GetFileName(projectChangesTracker.CurrentlyLoadedFilePath),
                ClearCover = ClearCover,
                ExportType = SelectedRunOption,
                AreColumnsChecked = AreColumnsChecked,
                ArePilesChecked = ArePilesChecked,
                MinNoOfBars = MinNoOfBars,
                MaxNoOfBars = MaxNoOfBars,
                MinBarSize = MinBarSizeIndex,
                MaxBarSize = MaxBarSizeIndex,
                MinBarSizeIndex = MinBarSizeIndex,
                MaxBarSizeIndex = MaxBarSizeIndex,
                IsEliminateDuplicationLoadsChecked = IsEliminateDuplicateLoadsChecked,
                BarSetIndex = (int)SelectedBarSetGroup.BarSetGroup,
                Fc = Fc,
                Fy = Fy
            };

            return options;
        }

        /// <summary>
        /// Shows nothing when there are no warnings. A single warning is shown as it is. Several
        /// are numbered and separated by blank lines, so ["A","B"] becomes "1. A\n\n2. B".
        /// </summary>
        private void ProcessExportWarnings(ElementCollections result)
        {
            if(result.Warnings.Count == 0)
            {
                return;
            }

            string message;

            if (result.Warnings.Count == 1)
            {
                message = result.Warnings.First();
            }
            else
            {
                message = string.Join("\n\n", result.Warnings.Select((item, index) => $"{index + 1}. {item}"));
            }

            // Shown as a warning box on the active window; ExecuteExportCommand calls this before
            // showing its success message.
            var activeWindow = this.services.WindowLocator.GetActiveWindow();
            DialogService.Show(activeWindow, message, MatsGlobalInfo.ShortName, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Re-checks the bar count and bar size fields using the lastEntered values, and stops at
        /// the first failure, so later fields keep whatever error state they already had. A passing
        /// check only clears the error; it does not copy the entered value into the backing field.
        /// </summary>
        private bool ValidateRunOptionDependentProperties()
        {
            //Design
            if(SelectedRunOption == CtiRunOption.Design)
            {
                // In Design mode the maximum values are checked before the minimums.
                if(!ValidateNoOfBars(nameof(MaxNoOfBars), this.lastEnteredMaxNoOfBars))
                {
                    return false;
                }

	            if (!ValidateBarSize(this.lastEnteredMaxBarIndex, nameof(this.MaxBarSizeIndex)))
	            {
		            return false;
	            }
	            
            }

            //Investigation
            if (SelectedRunOption == CtiRunOption.Investigation)
            {
                // In Investigation mode the maximum values are not compared here, so any earlier
                // errors on them are dropped.
                RemoveError(nameof(MaxNoOfBars));
                RemoveError(nameof(MaxBarSizeIndex));
            }

            // The minimum values are checked in both modes; in Investigation only the count range
            // and multiple-of-4 rules apply, and bar size always passes.
            if (!ValidateNoOfBars(nameof(MinNoOfBars), this.lastEnteredMinNoOfBars))
            {
                return false;
            }

            if (!ValidateBarSize(this.lastEnteredMinBarIndex, nameof(this.MinBarSizeIndex)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The export goes through a chain of gates: errors from binding in the view, such as text
        /// that is not a number, then the run-option-dependent checks, then every recorded property
        /// error, then at least one member type being selected.
        /// </summary>
        private void ExecuteExportCommand(object obj)
        {
            if (this.services.MouseAndKeyboard.HasBindingValidationErrors(View))
            {
                return;
            }

            if (!ValidateRunOptionDependentProperties())
            {
                return;
            }

            if (!IsValid)
            {
                return;
            }

            if (!AreColumnsChecked && !ArePilesChecked)
            {
                DialogService.Error(DialogService.ActiveWindow, Strings.StringNoStructuralMembersSelected.Dot());
                return;
            }

            try
            {
                // A counter rather than a flag, so overlapping exports re-enable Escape only after
                // the last one finishes. Escape is disabled while the export and the save dialog
                // run.
                Interlocked.Increment(ref cancelCounter);
                View.CloseWithEscape = false;

                var factory = CreateCtiExporterFactory();
                var options = ProvideCtiExportOptions();
                var exporter = factory.Create(options);
                // The export runs synchronously on the thread that invoked the command.
                var result = exporter.Export();

                // When no columns or piles are produced, a warning is shown and the settings are
                // still saved, but the dialog stays open.
                if (result.Columns.Count + result.Piles.Count <= 0)
                {
                    DialogService.Warning(DialogService.ActiveWindow, Strings.StringNoFilesToExport.Dot());

                    SaveSettings();
                    return;
                }

				// A cancelled save dialog returns false; the dialog then stays open and the
				// settings are not saved.
				if (this.SaveExportFiles(result))
                {
					var fileCount = result.Columns.Count + result.Piles.Count;
					var exportCountMessage = (fileCount).ToString();

					// The message text is chosen by count: 1 takes the singular text, while 3
					// columns and 2 piles give "5 " followed by the plural text.
					var exportResultMessagePostfix = fileCount == 1 ? Strings.StringCtiFileHasBeenExported : Strings.StringCtiFilesHasBeenExported;

                    ProcessExportWarnings(result);

                    var activeWindow = this.services.WindowLocator.GetActiveWindow();

                    DialogService.Show(activeWindow, $"{exportCountMessage.Space()}{exportResultMessagePostfix.Dot()}", MatsGlobalInfo.ShortName, MessageBoxButton.OK,
						MessageBoxImage.Information);

                    // Settings are saved only after the files were written, and before the window
                    // closes.
                    SaveSettings();
                    View.Close();
                }
            }
            catch (Exception exc)
            {
                // An access error gets the could-not-save message; any other exception goes to the
                // generic export error handler.
                if(!services.ErrorsHandler.TryHandleUnauthorizedAccessException(Strings.StringCouldNotSaveTheFile.Dot(), exc, Strings.StringCtiExporter))
                {
                    services.ErrorsHandler.HandleUnexpectedException(Strings.StringAnErrorOccuredWhileExportingCtiFiles.Dot(), exc, Strings.StringCtiExporter);
                }
            }
            finally
            {
                // Runs on every exit path, including early returns and exceptions, after a delay
                // of 0.125 s.
                LayoutHelper.DelayOperation(TimeSpan.FromSeconds(.125), () =>
                {
                    View.CloseWithEscape = Interlocked.Decrement(ref cancelCounter) <= 0;
                });
            }
        }

        private IContextFactory CreateCtiExporterFactory()
        {
            // A new factory is built for every export from the solver service's input, interop,
            // analytical model and results as they are at that moment.
            return new SolverContextFactory(solverResultsService.Input, solverResultsService.Interop, solverResultsService.AnalyticalModel, solverResultsService.Results);
        }

        /// <summary>
        /// The save dialog starts in the project's folder with the project's name. The chosen name
        /// is used as a prefix for every output file rather than as a single file. Choosing
        /// C:\out\bridge.cti with an element FileName of "C1", for example, writes
        /// C:\out\bridgeC1.cti.
        /// </summary>
        private bool SaveExportFiles(ElementCollections result)
        {
            var directoryPath = Alphaleonis.Win32.Filesystem.Path.GetDirectoryName(projectChangesTracker.CurrentlyLoadedFilePath);
            var options = new SaveFileDialogOptions(new[]
                {
                    new FileExtensionFilter(Strings.StringCtiFiles, "cti"),
                }, "cti", directoryPath)
            {
                InitialFileName = Alphaleonis.Win32.Filesystem.Path.GetFileNameWithoutExtension(projectChangesTracker.CurrentlyLoadedFilePath),
                Owner = View,
            };

            var filePath = fileSystemService.ExecuteFileSaveDialog(options);
            var fileName = Alphaleonis.Win32.Filesystem.Path.GetFileNameWithoutExtension(filePath);

            // A null or empty path means the dialog was cancelled; nothing is written.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            // Columns and then piles are written to the folder of the chosen path, each prefixed
            // with the chosen file name.
            SaveFilesToDirectory(Alphaleonis.Win32.Filesystem.Path.GetDirectoryName(filePath), fileName, result.Columns);
            SaveFilesToDirectory(Alphaleonis.Win32.Filesystem.Path.GetDirectoryName(filePath), fileName, result.Piles);
            return true;
        }

        /// <summary>
        /// Writes one file per element, named prefix + element FileName + ".cti", using ASCII
        /// encoding.
        /// </summary>
        private void SaveFilesToDirectory(string directoryName, string fileName, IEnumerable<TextFileContent> content)
        {
            foreach (var item in content)
            {
                var filePath = Alphaleonis.Win32.Filesystem.Path.Combine(directoryName, fileName + item.FileName + ".cti");

                fileSystemService.WriteAllLines(filePath, item.FileLines, Encoding.ASCII);
            }
        }

        /// <summary>
        /// Clears the property's old error first. In Investigation mode any index passes. In Design
        /// mode the value is compared with the other stored index. With stored min 2 and max 5, for
        /// example, entering a max of 1 records an error and maxBarSizeIndex stays 5.
        /// </summary>
        private bool ValidateBarSize(int value, [CallerMemberName] string propertyName = null)
        {
            RemoveError(propertyName);

            if (IsInvestigationChecked)
            {
                return true;
            }

            if (propertyName == nameof(MaxBarSizeIndex))
            {
                if (value < MinBarSizeIndex)
                {
                    var minItem = SelectedBarSetGroup.Items[MinBarSizeIndex];
                    AddError(propertyName, Strings.StringTheValueShallBeGreaterOrEqualToTheMinimumValue.Dot());
                    return false;
                }
            }
            else if (propertyName == nameof(MinBarSizeIndex))
            {
                if (!IsInvestigationChecked && value > MaxBarSizeIndex)
                {
                    var maxItem = SelectedBarSetGroup.Items[MaxBarSizeIndex];
                    AddError(propertyName, Strings.StringTheValueShallBeSmallerOrEqualToTheMaximumValue.Dot());
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order: in Design mode the comparison with the other bound comes
        /// first, then the range 1..1000, then the multiple-of-4 rule. So 0 and 1004 fail on range,
        /// 6 fails on the multiple rule, and the accepted values run from 4 to 1000.
        /// </summary>
        private bool ValidateNoOfBars(string propertyName, int value)
        {
            RemoveError(propertyName);

            if (!IsInvestigationChecked)
            {
                if (propertyName == nameof(MaxNoOfBars))
                {
                    if (value < MinNoOfBars)
                    {
                        AddError(propertyName, Strings.StringTheValueShallBeGreaterOrEqualToTheMinimumValue.Dot());

                        return false;
                    }
                }
                else if (propertyName == nameof(MinNoOfBars))
                {
                    if (!IsInvestigationChecked && value > MaxNoOfBars)
                    {
                        AddError(propertyName, Strings.StringTheValueShallBeSmallerOrEqualToTheMaximumValue.Dot());
                        return false;
                    }
                }
            }

            if (value < 1 || value > 1000)
            {
                AddError(propertyName, Strings.StringTheValueShallBeGreaterOrEqualToXAndSmallerOrEqualToY.FormatText(1, 1000).Dot());

                return false;
            }

            if (value % 4 != 0)
            {
                AddError(propertyName, Strings.StringNoOfBarsShouldBeMultipleOf4.Dot());

                return false;
            }

            return true;
        }

        /// <summary>
        /// Dispatches to CtiHelper by property name. An unknown name, or a null result, counts as
        /// valid with no error.
        /// </summary>
        private bool ValidateProperty(string propertyName, double value)
        {
            RemoveError(propertyName);
            ValidationResult validationResult = null;
            switch (propertyName)
            {
                case nameof(Fc):
                    validationResult = CtiHelper.ValidateFc(value);
                    break;
                case nameof(ClearCover):
                    validationResult = CtiHelper.ValidateClearCover(value);
                    break;
                case nameof(Fy):
                    validationResult = CtiHelper.ValidateFy(value);
                    break;
            }

            if (validationResult != null)
            {
                if (!validationResult.IsValid)
                {
                    AddError(propertyName, validationResult.ErrorMessage);
                }

                return validationResult.IsValid;
            }

            return true;
        }

        private void ExecuteCloseCommand(object obj)
        {
            // The open edit is cancelled before closing, so a partly typed value is discarded
            // rather than applied.
            this.services.MouseAndKeyboard.CancelEdition(View, forceLostFocusBinding: true);
            View.Close();
        }

        private void ExecuteOpenDefaultBarSetsCommand(object obj)
        {
            // The current dialog is set as owner before the bar-set window is shown for the
            // selected group.
            this.defaultBarSetWindowViewModel.View.SetOwner(View);
            this.defaultBarSetWindowViewModel.Show(SelectedBarSetGroup);
        }

        /// <summary>
        /// Yields null when the group is not in BarSetGroups. The setter then skips loading the
        /// stored bar size indices.
        /// </summary>
        private void SelectSetGroup(BarSetGroup group)
        {
            SelectedBarSetGroup = BarSetGroups.FirstOrDefault(item => item.BarSetGroup == group);
        }

        /// <summary>
        /// Backing fields are written directly, so stored values skip validation and the
        /// per-property change events. Notifications are then raised together at the end. The group
        /// goes through its setter so that its stored bar size indices are loaded as well.
        /// </summary>
        private void ApplySettings(CtiExportSettings settings)
        {
            this.fc = settings.Fc;
            this.fy = settings.Fy;
            this.areColumnsChecked = settings.AreColumnsChecked;
            this.arePilesChecked = settings.ArePilesChecked;
            this.lastEnteredMinNoOfBars = this.minNoOfBars = settings.MinNoOfBars;
            this.lastEnteredMaxNoOfBars = this.maxNoOfBars = settings.MaxNoOfBars;
            SelectSetGroup(settings.SelectedBarSetGroup);
            this.isEliminateDuplicateLoadsChecked = settings.IsEliminateDuplicationLoadsChecked;
            this.clearCover = settings.ClearCover;
            this.selectedRunOption = settings.ExportType;
            RaisePropertyChanged(nameof(Fc));
            RaisePropertyChanged(nameof(Fy));
            RaisePropertyChanged(nameof(AreColumnsChecked));
            RaisePropertyChanged(nameof(ArePilesChecked));
            RaisePropertyChanged(nameof(MinNoOfBars));
            RaisePropertyChanged(nameof(MaxNoOfBars));
            RaisePropertyChanged(nameof(SelectedBarSetGroup));
            RaisePropertyChanged(nameof(IsEliminateDuplicateLoadsChecked));
            RaisePropertyChanged(nameof(ClearCover));
            RaisePropertyChanged(nameof(SelectedRunOption));
            RaisePropertyChanged(nameof(IsInvestigationChecked));
        }

        /// <summary>
        /// On first use, the defaults for the unit system and a bar-set group for the design code
        /// are applied. Otherwise the stored values are adjusted when the design code family or the
        /// unit system changed since the last save. The values assigned here go through the
        /// validating setters.
        /// </summary>
        private void LoadSettings()
        {
            var settings = settingsManager.CtiExportSettings;
            var currentUnitSystem = solverResultsService.Input.ModelInfo.UnitSystem;

            ApplySettings(settings);

            if (!settings.IsDataInitialized)
            {
                // Only USCustomary selects the English defaults; every other unit system gets the
                // metric ones.
                Fc = (currentUnitSystem == UnitSystem.USCustomary) ? this.CtiHelper.Data.DefaultEnglishFc : this.CtiHelper.Data.DefaultMetricFc;
                Fy = (currentUnitSystem == UnitSystem.USCustomary) ? this.CtiHelper.Data.DefaultEnglishFy : this.CtiHelper.Data.DefaultMetricFy;
                ClearCover = (currentUnitSystem == UnitSystem.USCustomary) ? this.CtiHelper.Data.DefaultEnglishClearCover : this.CtiHelper.Data.DefaultMetricClearCover;
                // European design codes get PREN10080; all other codes get ASTM615.
                SelectSetGroup(CtiExporter.IsEuropeanCode(solverResultsService.Input.ModelInfo.DesignCode) ? BarSetGroup.PREN10080 : BarSetGroup.ASTM615);
            }
            else
            {
                bool lastCodeIsEuropean = CtiExporter.IsEuropeanCode(settings.DesignCode);
                bool newCodeIsEuropean = CtiExporter.IsEuropeanCode(solverResultsService.Input.ModelInfo.DesignCode);

                // The group switches only when the code family changes, so a group chosen under
                // one European code survives a change to another European code.
                if (lastCodeIsEuropean != newCodeIsEuropean)
                {
                    SelectSetGroup(CtiExporter.IsEuropeanCode(solverResultsService.Input.ModelInfo.DesignCode) ? BarSetGroup.PREN10080 : BarSetGroup.ASTM615);
                }

                if (currentUnitSystem != settings.LastUnit)
                {
                    // Any saved unit system other than SIMetric is treated as psi and inches, and
                    // SIMetric as MPa and millimetres.
                    var lastForceUnit = settings.LastUnit == UnitSystem.SIMetric ? ForcePerAreaUnit.MegaPascal : ForcePerAreaUnit.PoundForcePerSquareInch;
                    var lastLengthUnit = settings.LastUnit == UnitSystem.SIMetric ? LengthUnit.Millimeter : LengthUnit.Inch;
                    var newForceUnit = currentUnitSystem == UnitSystem.SIMetric ? ForcePerAreaUnit.MegaPascal : ForcePerAreaUnit.PoundForcePerSquareInch;
                    var newLengthUnit= currentUnitSystem == UnitSystem.SIMetric ? LengthUnit.Millimeter : LengthUnit.Inch;

                    var forceConverter = new ForcePerAreaConverter();
                    var lengthConverter = new MeldaZa.CoreAssets.Units.LengthConverter();
                    // Converted values go through CtiHelper.MakeValid* before the setters validate
                    // them; a saved clear cover of 25 mm, for example, becomes about 0.984 in when
                    // moving to US units.
                    Fc = CtiHelper.MakeValidFc(forceConverter.Convert(lastForceUnit, newForceUnit, Fc));
                    Fy = ctiHelper.MakeValidFy(forceConverter.Convert(lastForceUnit, newForceUnit, Fy));
                    ClearCover = CtiHelper.MakeValidClearCover(lengthConverter.Convert(lastLengthUnit, newLengthUnit, ClearCover));
                }
            }
        }

        private void SaveSettings()
        {
            // The settings object held by the manager is changed in place and then assigned back.
            var toSave = settingsManager.CtiExportSettings;

            var designCode = solverResultsService.Input.ModelInfo.DesignCode;

            toSave.IsDataInitialized = true;
            toSave.AreColumnsChecked = AreColumnsChecked;
            toSave.ArePilesChecked = ArePilesChecked;
            toSave.MinNoOfBars = MinNoOfBars;
            toSave.MaxNoOfBars = MaxNoOfBars;
            toSave.Fc = Fc;
            toSave.Fy = Fy;
            toSave.ClearCover = ClearCover;
            toSave.IsEliminateDuplicationLoadsChecked = IsEliminateDuplicateLoadsChecked;
            // The design code and unit system are recorded so the next LoadSettings can detect a
            // change of code family or units.
            toSave.DesignCode = designCode;
            toSave.SelectedBarSetGroup = SelectedBarSetGroup.BarSetGroup;
            toSave.MinNoOfBars = MinNoOfBars;
            toSave.MaxNoOfBars = MaxNoOfBars;
            toSave.LastUnit = solverResultsService.Input.ModelInfo.UnitSystem;
            toSave.ExportType = SelectedRunOption;
            // Bar size indices are stored only if an entry for the selected group already exists;
            // no new entry is created. SelectedBarSetGroup must not be null here.
            var barSetSizeItem = toSave.BarSizeSettings.FirstOrDefault(item => item.BarSetGroup == SelectedBarSetGroup.BarSetGroup);

            if (barSetSizeItem != null)
            {
                barSetSizeItem.MinBarSizeIndex = MinBarSizeIndex;
                barSetSizeItem.MaxBarSizeIndex = MaxBarSizeIndex;
            }

            settingsManager.CtiExportSettings = toSave;
        }

        /// <summary>
        /// Builds the four groups in a fixed order; isIs is true only for SIMetric, read from the
        /// project context's model, and is passed to BarSetCatalog for every group.
        /// </summary>
        private List<BarSetGroupViewModel> GetBarSetGroups()
        {
            var groups = new List<BarSetGroupViewModel>();

            var isIs = services.ProjectContext.Model.ModelInfo.UnitSystem == UnitSystem.SIMetric;

            groups.Add(new BarSetGroupViewModel(BarSetGroup.ASTM615, BarSetCatalog.GetBarSets(BarSetGroup.ASTM615, isIs))); //ASTM-615, EN
            groups.Add(new BarSetGroupViewModel(BarSetGroup.CSAG3018, BarSetCatalog.GetBarSets(BarSetGroup.CSAG3018, isIs))); //CSA-3018
            groups.Add(new BarSetGroupViewModel(BarSetGroup.PREN10080, BarSetCatalog.GetBarSets(BarSetGroup.PREN10080, isIs))); //PREN10080
            groups.Add(new BarSetGroupViewModel(BarSetGroup.ASTM615M, BarSetCatalog.GetBarSets(BarSetGroup.ASTM615M, isIs))); //ASTM-A615M

            return groups;
        }
    }
}
