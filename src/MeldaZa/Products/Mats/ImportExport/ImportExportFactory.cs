/*
 * Builds preconfigured text import/export objects for three kinds of project data: grids, point
 * loads and load combinations. Each factory method creates a new ImportExport from the same seven
 * shared services. An object initializer then sets the import and export delegates, the import
 * window caption, the confirmation text about discarding existing data, a suggested export file
 * name and a data type tag. The suggested name comes from the project's save file name via the
 * change tracker, which is used only here and is not handed to ImportExport.
 */
using System;
using GridFileFacade;
using LoadCombinationFileFacade;
using LoadTransfer;
using MeldaZa.CoreAssets.AppManager.Mats.ImportExport.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.ImportExport.API;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.ViewModels.API;

namespace MeldaZa.Products.Mats.ImportExport
{
    internal sealed class ImportExportFactory : IImportExportFactory
    {
        /// <summary>
        /// Data type tags assigned to DataType, one per kind of data, so that the created instances
        /// can be told apart.
        /// </summary>
        public static readonly string GridDataType = "GRID";
        public static readonly string LoadDataType = "LOAD";
        public static readonly string CombinationDataType = "COMBINATION";

        private readonly IStorageModelConverter storageModelConverter;
        private readonly IFileSystemService filesystemService;
        private readonly IProjectContext projectContext;
        private readonly IDialogService dialogService;
        private readonly IEditorService editorService;
        private readonly ICustomPromptFactory customPromptFactory;
        private readonly IProjectChangesTracker projectChangesTracker;
        private readonly ISettingsManager settings;

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException naming that
        /// parameter, so a constructed factory never holds a null service.
        /// </summary>
        public ImportExportFactory(
            IStorageModelConverter storageModelConverter,
            IFileSystemService filesystemService,
            IProjectContext projectContext,
            IDialogService dialogService,
            IEditorService editorService,
            ICustomPromptFactory customPromptFactory,
            IProjectChangesTracker projectChangesTracker,
            ISettingsManager settings)
        {
            this.storageModelConverter = storageModelConverter ?? throw new ArgumentNullException(nameof(storageModelConverter));
            this.filesystemService = filesystemService ?? throw new ArgumentNullException(nameof(filesystemService));
            this.projectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
            this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
            this.editorService = editorService ?? throw new ArgumentNullException(nameof(editorService));
            this.customPromptFactory = customPromptFactory ?? throw new ArgumentNullException(nameof(customPromptFactory));
            this.projectChangesTracker = projectChangesTracker ?? throw new ArgumentNullException(nameof(projectChangesTracker));
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        /// <summary>
        /// Returns a new instance on every call; grid import and export are bound directly to the
        /// grid file facade's static methods.
        /// </summary>
        public IImportExport CreateTextImportExportForGrid()
        {
            return new ImportExport(
                storageModelConverter,
                filesystemService,
                projectContext,
                dialogService,
                editorService,
                customPromptFactory,
                settings)
            {
                ImportFunc = GridFacade.ImportGridsFile,
                ExportFunc = GridFacade.ExportGridsFile,
                ImportWindowCaption = Strings.StringTelveVoHyphenGridImportProcedure,
                ImportConfirmationMessage = Strings.StringExistingGridsIfAnyWillBeDiscarded.Dot(),
                ExportSuggestFileName = GetSuggestedFileName(Strings.StringGrids),
                DataType = GridDataType,
            };
        }

        public IImportExport CreateTextImportExportForLoads()
        {
            // The import is wrapped in a lambda typed Func<MainStorageModel, string, IResult>,
            // which takes the model to import into and the file path, and is assigned through this
            // local; the export is bound as a plain method group.
            Func<MainStorageModel, string, IResult> ImportFunc = (destinationModel, path) => LoadTransferService.ImportLoads(destinationModel, path);

            return new ImportExport(
                storageModelConverter,
                filesystemService,
                projectContext,
                dialogService,
                editorService,
                customPromptFactory,
                settings)
            {
                ImportFunc = ImportFunc,
                ExportFunc = LoadTransferService.ExportLoads,
                ImportWindowCaption = Strings.StringTelveVoHyphenPointLoadsImportProcedure,
                ImportConfirmationMessage = Strings.StringExistingPointLoadsIfAnyWillBeDiscarded.Dot(),
                ExportSuggestFileName = GetSuggestedFileName(Strings.StringLoads),
                DataType = LoadDataType,
            };
        }

        /// <summary>
        /// Load combination variant, bound to the combination file facade; it differs from the
        /// other two only in its delegates, texts, file name postfix and data type tag.
        /// </summary>
        public IImportExport CreateTextImportExportForLoadCombinations()
        {
            return new ImportExport(
                storageModelConverter,
                filesystemService,
                projectContext,
                dialogService,
                editorService,
                customPromptFactory,
                settings)
            {
                ImportFunc = LoadCombinationFacade.ImportCombinationsFile,
                ExportFunc = LoadCombinationFacade.ExportCombinationsFile,
                ImportWindowCaption = Strings.StringTelveVoHyphenLoadCombinationImportProcedure,
                ImportConfirmationMessage = Strings.StringExistingLoadCombinationsIfAnyWillBeDiscarded.Dot(),
                ExportSuggestFileName = GetSuggestedFileName(Strings.StringCombinations),
                DataType = CombinationDataType,
            };
        }

        /// <summary>
        /// Strips the directory and extension from the project's save file name and appends a
        /// hyphen and the postfix, e.g. a save name of C:\Work\Bridge.mats with postfix Loads gives
        /// Bridge-Loads. It runs when a factory method is called, so the suggestion reflects the
        /// file name at that moment, not at export time.
        /// </summary>
        private string GetSuggestedFileName(string postFix)
        {
            return Alphaleonis.Win32.Filesystem.Path.GetFileNameWithoutExtension(projectChangesTracker.GetFileNameForSave()) + "-" + postFix;
        }
    }
}
