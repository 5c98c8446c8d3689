/*
 * Runs the user-facing export and import of the project model as text files, wrapping the
 * caller-supplied ImportFunc and ExportFunc delegates with file dialogs, confirmations and
 * messages. PerformExport asks for a target path, converts the current model to a MainStorageModel
 * and hands it to ExportFunc. PerformImport may ask for confirmation, asks for a source file, and
 * lets ImportFunc fill a storage model built from the current model. It then warns if the load
 * cases changed, merges point loads for load data, and only then converts the result back and
 * installs it. Both directions read and update settings.LastImportExportPath, so each dialog opens
 * in the folder of the last successful operation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Alphaleonis.Win32.Filesystem;
using App.LoadCombinationExport;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.API;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Loads;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.ImportExport.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Misc;

namespace MeldaZa.Products.Mats.ImportExport
{
    internal sealed class ImportExport : IImportExport
    {
        /// <summary>
        /// Extension shared by both dialogs; its upper-case form is the filter label, e.g. TXT for
        /// txt.
        /// </summary>
        private const string TxtExtension = "txt";
        private readonly IStorageModelConverter storageModelConverter;
        private readonly IFileSystemService filesystemService;
        private readonly IProjectContext projectContext;
        private readonly IDialogService dialogService;
        private readonly IEditorService editorService;
        private readonly ICustomPromptFactory customPromptFactory;
        private readonly ISettingsManager settings;

        /// <summary>
        /// All seven services are required; any null argument throws ArgumentNullException at
        /// construction.
        /// </summary>
        public ImportExport(IStorageModelConverter storageModelConverter, IFileSystemService filesystemService, IProjectContext projectContext,
            IDialogService dialogService, IEditorService editorService, ICustomPromptFactory customPromptFactory, ISettingsManager settings)
        {
            this.storageModelConverter = storageModelConverter ?? throw new ArgumentNullException(nameof(storageModelConverter));
            this.filesystemService = filesystemService ?? throw new ArgumentNullException(nameof(filesystemService));
            this.projectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
            this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            this.editorService = editorService ?? throw new ArgumentNullException(nameof(editorService));
            this.customPromptFactory = customPromptFactory ?? throw new ArgumentNullException(nameof(customPromptFactory));
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        /// <summary>
        /// Receives the storage model and the chosen file path; while it is null, Import stops at
        /// once and returns false.
        /// </summary>
        public Func<MainStorageModel, string, IResult> ImportFunc { get; set; }

        /// <summary>
        /// Receives the converted model and the target path; while it is null, Export returns false
        /// and nothing is written.
        /// </summary>
        public Func<MainStorageModel, string, IResult> ExportFunc { get; set; }

        /// <summary>
        /// Caption for every import message box; if it or ImportConfirmationMessage is empty, the
        /// up-front confirmation is skipped.
        /// </summary>
        public string ImportWindowCaption { get; set; }

        public string ImportConfirmationMessage { get; set; }

        public string ExportSuggestFileName { get; set; }

        /// <summary>
        /// When true, PerformImport goes straight to the file dialog without calling
        /// AskForImportConfirmation.
        /// </summary>
        public bool SkipConfirmation { get; set; }

        /// <summary>
        /// Compared with ImportExportFactory.LoadDataType; only on a match does an import run the
        /// point-load merge prompt.
        /// </summary>
        public string DataType { get; set; }

        protected MatsModel Model => projectContext?.Model;

        /// <summary>
        /// Fallback start folder for both dialogs, the user's Personal folder, used when the
        /// remembered folder is rejected.
        /// </summary>
        protected string DefaultPath => Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// Returns false when the dialog is cancelled (empty path) or Export fails, and a failed
        /// export shows no message here. Only success stores the target folder and shows the
        /// success box.
        /// </summary>
        public bool PerformExport()
        {
            SaveFileDialogOptions options = ProvideSaveFileDialogOptions();
            string path = filesystemService.ExecuteFileSaveDialog(options);
            if (string.IsNullOrEmpty(path))
                return false;

            bool accepted = Export(path);
            if (accepted)
            {
                settings.LastImportExportPath = Path.GetDirectoryName(path);
                ShowExportSuccessfullDialog();
            }

            return accepted;
        }

        /// <summary>
        /// Returns true only when the file was imported and the model replaced; a declined
        /// confirmation, a cancelled dialog, a failed import or a declined later prompt all give
        /// false.
        /// </summary>
        public bool PerformImport()
        {
            if (!SkipConfirmation && !AskForImportConfirmation())
                return false;

            OpenFileDialogOptions options = ProvideOpenFileDialogOptions();
            string path = filesystemService.ExecuteOpenFileDialog(options);
            if (string.IsNullOrEmpty(path))
                return false;

            bool accepted = Import(path);
            return accepted;
        }

        /// <summary>
        /// Builds a single TXT filter and the start folder; the suggested file name is set only
        /// when ExportSuggestFileName has non-whitespace text.
        /// </summary>
        private SaveFileDialogOptions ProvideSaveFileDialogOptions()
        {
            List<FileExtensionFilter> filters = new List<FileExtensionFilter>
            {
                new FileExtensionFilter(TxtExtension.ToUpper(), TxtExtension)
            };
            // If DirectoryExists rejects the remembered folder, the dialog starts in DefaultPath
            // instead.
            string directory = settings.LastImportExportPath;
            if (!filesystemService.DirectoryExists(directory))
                directory = DefaultPath;
            var options = new SaveFileDialogOptions(filters, TxtExtension, directory);
            if (!string.IsNullOrWhiteSpace(ExportSuggestFileName))
                options.InitialFileName = ExportSuggestFileName;
            return options;
        }

        /// <summary>
        /// Same filter and start-folder rule as the save dialog, without a suggested file name.
        /// </summary>
        private OpenFileDialogOptions ProvideOpenFileDialogOptions()
        {
            List<FileExtensionFilter> filters = new List<FileExtensionFilter>
            {
                new FileExtensionFilter(TxtExtension.ToUpper(), TxtExtension)
            };
            string directory = settings.LastImportExportPath;
            if (!filesystemService.DirectoryExists(directory))
                directory = DefaultPath;
            return new OpenFileDialogOptions(filters, TxtExtension, directory);
        }

        /// <summary>
        /// Converts the live model to its storage form and lets ExportFunc write it to path; the
        /// result's Success flag becomes the return value.
        /// </summary>
        private bool Export(string path)
        {
            if (ExportFunc == null)
                return false;
            MainStorageModel storageModel = storageModelConverter.Convert(Model);
            IResult result = ExportFunc(storageModel, path);
            return result.Success;
        }

        /// <summary>
        /// Each step below can abort with false, and the project model is replaced only at the very
        /// end, after every check and prompt has passed.
        /// </summary>
        private bool Import(string path)
        {
            if (ImportFunc == null)
                return false;
            // Despite its name, this storage model starts as a conversion of the current model.
            // ImportFunc works on this instance, and whatever it leaves there is what gets
            // converted back and applied.
            MainStorageModel emptyStorageModel = storageModelConverter.Convert(Model);
            IResult importResult = ImportFunc(emptyStorageModel, path);
            if (!importResult.Success)
            {
                // An unsuccessful result splits two ways: nothing found is reported as
                // information, and any other failure becomes an error box built from
                // importResult.Error.
                if (importResult.HasFoundNothingToImport)
                {
                    ShowNothingToImport();
                    return false;
                }
                ShowImportError(importResult.Error);
                return false;
            }

            // When the file's load cases differ from the program's, the user must confirm that the
            // existing load cases and their point and area loads are discarded. Any answer other
            // than OK aborts.
            if (importResult.LoadCaseDefinitionsChanged)
            {
                string message = Strings.StringGivenLoadCasesDoNotMatchExistingLoadCasesInTheProgram.Dot() + Environment.NewLine + Environment.NewLine
                                 + Strings.StringAllExistingLoadCasesAndCorrespondingPointAndAreaLoadsInTheProgramWillBeDiscarded.Dot();
                MessageBoxResult answer = dialogService.Show(dialogService.ActiveWindow, message, ImportWindowCaption, MessageBoxButton.OKCancel,
                    MessageBoxImage.Warning, MessageBoxResult.OK);
                if (answer != MessageBoxResult.OK)
                    return false;
            }

            // Only load imports get the point-load merge step, which prompts for a tolerance and
            // can itself abort.
            if (DataType == ImportExportFactory.LoadDataType)
            {
                bool loadsImportSuccess = MergePointLoadsIfNecessary(emptyStorageModel);
                if (!loadsImportSuccess)
                    return false;
            }

            // The filled storage model is converted back and installed through editorService.Edit,
            // so the model swap runs inside the editor's edit call rather than directly.
            MatsModel importedModel = storageModelConverter.Convert(emptyStorageModel);
            editorService.Edit(() =>
            {
                projectContext.SetModel(importedModel, false);
            }, null);
            // The folder is remembered only after a successful import, as in PerformExport.
            settings.LastImportExportPath = Path.GetDirectoryName(path);
            return true;
        }

        private void ShowImportError(Exception error)
        {
            string message = ProvideErrorMessage(error) + Environment.NewLine + Environment.NewLine + Strings.StringImportOperationAborted.Dot();
            dialogService.Show(dialogService.ActiveWindow, message, ImportWindowCaption, MessageBoxButton.OK, MessageBoxImage.Error,
                MessageBoxResult.OK);
        }

        private void ShowNothingToImport()
        {
            string message = Strings.StringNothingToImport.Dot();
            dialogService.Info(dialogService.ActiveWindow, message);
        }

        /// <summary>
        /// A ParseException with a real line number (not -1) gets a line-aware message, with
        /// StringLine01 formatted from the line number and the parse message. Any other error shows
        /// its own Message.
        /// </summary>
        private string ProvideErrorMessage(Exception error)
        {
            if (error is ParseException parseException && parseException.LineNumber != -1)
                return Strings.StringDataImportingError.Dot() + Environment.NewLine +
                       Strings.StringLine01.FormatText(parseException.LineNumber, parseException.Message);

            return Strings.StringDataImportingError.Dot() + Environment.NewLine + error.Message.Dot();
        }

        /// <summary>
        /// Returns true (go on) when the caption or message is missing, so a caller that sets
        /// neither gets no confirmation. Otherwise the warning defaults to Cancel and only OK
        /// continues.
        /// </summary>
        private bool AskForImportConfirmation()
        {
            if (string.IsNullOrEmpty(ImportWindowCaption) || string.IsNullOrEmpty(ImportConfirmationMessage))
                return true;

            MessageBoxResult answer = dialogService.Show(dialogService.ActiveWindow, ImportConfirmationMessage, ImportWindowCaption,
                MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
            return answer == MessageBoxResult.OK;
        }

        private void ShowExportSuccessfullDialog()
        {
            dialogService.Show(dialogService.ActiveWindow, Strings.StringExportOperationWasSuccessful.Dot(), Strings.StringExport,
                MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
        }

        /// <summary>
        /// Builds the merge-tolerance prompt. The input is shown in the model's geometry unit,
        /// checked by MergingToleranceValidator, and pre-filled with a default tolerance converted
        /// into that unit.
        /// </summary>
        private CustomPromptOptions CreateImportPointLoadsPromptOptions()
        {
            MatsModel model = projectContext.Model;
            MeldaZa.Products.Mats.Model.Entities.Others.AttributeData currentUnit = model.Units.GeometryDimension;
            MergingToleranceValidator validator= new MergingToleranceValidator(currentUnit, model);
            string informationMessage = ProvidePointLoadsImportMessage();
            // The cast assumes that the selected unit's code is a LengthUnit value.
            LengthUnit currentUnitEnum = (LengthUnit) currentUnit.SelectedUnit.UnitCode;
            // UnitSystem 0 gives a default of 0.01 metre and any other value gives 1 millimetre,
            // so the number is in toleranceUnit, not always in metres. For example, 0.01 m shown
            // in millimetres becomes 10.
            double toleranceValueInMeters = (int) projectContext.Model.ModelInfo.UnitSystem == 0 ? 0.01 : 1;
            LengthUnit toleranceUnit = (int) projectContext.Model.ModelInfo.UnitSystem == 0 ? LengthUnit.Meter : LengthUnit.Millimeter;
            var lengthConverter = new MeldaZa.CoreAssets.Units.LengthConverter();
            double valueInAttributeUnits = lengthConverter.Convert(toleranceUnit, currentUnitEnum, toleranceValueInMeters);
            return new CustomPromptOptions
            {
                Title = Strings.StringTelveVoHyphenPointLoadsImportProcedure,
                Message = informationMessage,
                Icon = null,
                InputLabel = Strings.StringMergingTolerance,
                Unit = currentUnit,
                PromptValueValidator = validator,
                OkButtonContent = Strings.StringImport,
                DefaultValue = valueInAttributeUnits,
            };
        }

        private string ProvidePointLoadsImportMessage()
        {
            return Strings.StringImportedPointLoadsAtDistanceLessThanOrEqualToToleranceWillBeMerged.Dot();
        }

        /// <summary>
        /// The prompt is shown every time this runs, and Accepted is read right after Show returns;
        /// cancelling aborts the whole import. Otherwise the entered tolerance drives
        /// PointLoadMerger, and its merged node list replaces the destination nodes.
        /// </summary>
        private bool MergePointLoadsIfNecessary(MainStorageModel destinationModel)
        {
            CustomPromptOptions options = CreateImportPointLoadsPromptOptions();
            var viewModel = customPromptFactory.CreateCustomPromptViewModel(options);
            viewModel.Show();
            if (!viewModel.Accepted)
                return false;
            var loadsMerger = new PointLoadMerger(viewModel.InputValue);
            List<Node> importedNodes = loadsMerger.MergeConcentratedLoads(destinationModel.Nodes);
            // The list is cleared and refilled in place rather than reassigned, so
            // destinationModel keeps the same Nodes instance.
            destinationModel.Nodes.Clear();
            destinationModel.Nodes.AddRange(importedNodes);
            return true;
        }
    }
}
