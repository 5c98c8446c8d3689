/*
 * Builds the starting model for a new project and supplies the default set of load case
 * definitions. When the startup settings ask for it, CreateProjectWithDefaultValues reads a
 * template stream for the startup unit system and design code and loads it through the storage
 * facade. It switches the template's units to the user's defaults, converts it into a MatsModel,
 * then stamps project and model info on it. A failure on that path is logged and published as a
 * warning and yields null, and the empty project provider then builds the model instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MeldaZa.CoreAssets.AppManager.Mats.Facade.API;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.Storage
{
    internal sealed class DefaultProjectProvider : IDefaultProjectProvider
    {
        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException at
        /// construction instead of failing later.
        /// </summary>
        public DefaultProjectProvider(IUndoManager undoManager, IApplicationFacade applicationFacade,
            IInputStorageProviderFactory inputStorageProviderFactory,
            ITemplatesLoader templatesLoader,
            ISettingsManager settingsManager, IStorageModelConverter storageModelConverter, ILogger logger,
            INotificationService notificationService, IApplicationInfoProvider applicationInfoProvider,
            IEmptyProjectProvider emptyProjectProvider, IUserDefaultUnitsHelper userDefaultUnitsHelper)
        {
            this.undoManager = undoManager ?? throw new ArgumentNullException(nameof(undoManager));
            this.applicationFacade = applicationFacade ?? throw new ArgumentNullException(nameof(applicationFacade));
            this.inputStorageProviderFactory = inputStorageProviderFactory ??
                                               throw new ArgumentNullException(nameof(inputStorageProviderFactory));
            this.templatesLoader = templatesLoader ?? throw new ArgumentNullException(nameof(templatesLoader));
            this.settingsManager = settingsManager ?? throw new ArgumentNullException(nameof(settingsManager));
            this.storageModelConverter =
                storageModelConverter ?? throw new ArgumentNullException(nameof(storageModelConverter));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.notificationService = notificationService ?? throw new ArgumentNullException(nameof(notificationService));
            this.applicationInfoProvider = applicationInfoProvider ?? throw new ArgumentNullException(nameof(applicationInfoProvider));
            this.emptyProjectProvider = emptyProjectProvider ?? throw new ArgumentNullException(nameof(emptyProjectProvider));
            this.userDefaultUnitsHelper = userDefaultUnitsHelper ?? throw new ArgumentNullException(nameof(userDefaultUnitsHelper));
        }

        /// <summary>
        /// Returns 26 definitions, one per letter from A to Z in that order, and gives localized
        /// labels only to the first six (A to F). Each call creates fresh instances.
        /// </summary>
        public static IList<LoadCaseDefinitionModel> CreateDefaultLoadCaseDefinitions()
        {
            var list = new List<LoadCaseDefinitionModel>();
            for (var c = 'A'; c <= 'Z'; c++)
            {
                list.Add(new LoadCaseDefinitionModel(c.ToString()));
            }

            list[0].Label = Strings.StringDead;
            list[1].Label = Strings.StringLive;
            list[2].Label = Strings.StringSnow;
            list[3].Label = Strings.StringWind;
            list[4].Label = Strings.StringEq;
            list[5].Label = Strings.StringSoilUppercase;
            return list;
        }

        /// <summary>
        /// Appends each default definition whose Case is absent from the given list and leaves
        /// existing entries and their order untouched. For example, a list holding only A and C
        /// gains B and D through Z at its end, 24 entries in all, so the result is not sorted by
        /// letter. Duplicates already in the list stay.
        /// </summary>
        public static void FillMissingLoadCaseDefinitions(IList<LoadCaseDefinitionModel> loadCaseDefinitionModels)
        {
            var requiredLoadCaseDefinitions = CreateDefaultLoadCaseDefinitions();
            foreach (var loopRequiredLoadCase in requiredLoadCaseDefinitions)
            {
                // Matching is by Case only, so an existing entry with a different label still
                // counts as present and is not replaced.
                if (loadCaseDefinitionModels.All(item => item.Case != loopRequiredLoadCase.Case))
                {
                    loadCaseDefinitionModels.Add(loopRequiredLoadCase);
                }
            }
        }

        /// <summary>
        /// Returns a template-based model when the setting allows it and the template loads,
        /// otherwise the empty project. Only the template path gets its project and model info
        /// refreshed here.
        /// </summary>
        public MatsModel CreateProjectWithDefaultValues()
        {
            using (undoManager.Disable())
            {
                if (settingsManager.StartupDefaultLoadDefinitionsFromTemplates)
                {
                    var model = MyLoadModelFromTemplate();
                    if (model != null)
                    {
                        // A template file carries its own stored info, so the name, times and
                        // version are reset to those of a fresh untitled project.
                        MyFillProjectInfo(model.ProjectInfo);
                        MyFillModelInfo(model.ModelInfo);
                        return model;
                    }
                }

                return emptyProjectProvider.CreateEmptyProject();
            }
        }

        /// <summary>
        /// Returns null instead of throwing in every failure case so the caller can fall back.
        /// Opening and loading sit in separate try blocks so the warning names the stage that
        /// failed: a missing template, an exception while opening, or an exception while loading or
        /// converting. A load result that is not valid returns null with no warning.
        /// </summary>
        private MatsModel MyLoadModelFromTemplate()
        {
            Stream stream;
            try
            {
                stream = templatesLoader.GetTemplate(settingsManager.StartupDefaultUnitSystem,
                    settingsManager.StartupDefaultDesignCode);
                if (stream == null)
                {
                    MyProcessWarning(
                        Strings.StringCouldNotFindTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY,
                        null);
                    return null;
                }
            }
            catch (Exception exception)
            {
                MyProcessWarning(
                    Strings.StringCouldNotOpenTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY,
                    exception);
                return null;
            }

            try
            {
                using (stream)
                {
                    var inputStorageProvider = inputStorageProviderFactory.Create(stream);
                    // A callback that does nothing is passed, so the template load raises no
                    // prompts or reports of its own.
                    var loadResult = applicationFacade.StorageFacade.Load(inputStorageProvider, new EmptyMatsStorageCallback());
                    if (loadResult.IsValid)
                    {
                        // Units stored in the template are switched to the user's default units
                        // before conversion to the in-memory model.
                        var mainStorageModel = userDefaultUnitsHelper.ChangeToDefaultUnits(loadResult.MainStorageModel);
                        var model = storageModelConverter.Convert(mainStorageModel);
                        return model;
                    }
                }
            }
            catch (Exception exception)
            {
                MyProcessWarning(Strings.StringCouldNotLoadTheDefaultProjectTemplateForUnitSystemXAndDesignCodeY,
                    exception);
            }

            return null;
        }

        /// <summary>
        /// Fills the message's two placeholders with the localized descriptions of the startup unit
        /// system and design code, in that order. It then logs the message as a warning and
        /// publishes it as a notification whose source joins the application name with the template
        /// info for those same settings.
        /// </summary>
        private void MyProcessWarning(string unformattedMessage, Exception exception)
        {
            var message = unformattedMessage
                .FormatText(MyGetUnitSystemDescription(), MyGetDesignCodeDescription())
                .Dot();

            logger.Log(LoggingLevel.Warning, () => message, exception);

            var source = new OperationSourceInfo(
                applicationInfoProvider.ApplicationName.SpacedHyphen() + Strings.StringProjectTemplate,
                templatesLoader.CreateTemplateInfo(settingsManager.StartupDefaultUnitSystem, settingsManager.StartupDefaultDesignCode));
            notificationService.PublishWarning(
                source,
                message, exception);
        }

        private string MyGetDesignCodeDescription()
        {
            return applicationFacade.LocalizationFacade.AvailableDesignCodes[settingsManager.StartupDefaultDesignCode];
        }

        private string MyGetUnitSystemDescription()
        {
            return applicationFacade.LocalizationFacade.AvailableUnitSystems[settingsManager.StartupDefaultUnitSystem];
        }

        /// <summary>
        /// The version comes from the assembly that contains MatsModel. Both timestamps use local
        /// time but are read separately.
        /// </summary>
        private static void MyFillProjectInfo(ProjectInfoModel projectInfo)
        {
            projectInfo.ApplicationVersion = typeof(MatsModel).Assembly.GetName().Version.ToString();
            projectInfo.CreationTime = DateTime.Now;
            projectInfo.ModificationTime = DateTime.Now;
            projectInfo.ProjectName = Strings.StringUntitled;
            projectInfo.UndoEnabled = true;
        }

        private static void MyFillModelInfo(MatsModelInfoModel modelInfo)
        {
            modelInfo.UserDateTime = DateTime.Now;
            modelInfo.VerticalLabelOrderAndType = LabelOrderAndType.NumericalAscending;
            modelInfo.HorizontalLabelOrderAndType = LabelOrderAndType.LetterAscending;
        }

        private readonly IUndoManager undoManager;
        private readonly IApplicationFacade applicationFacade;
        private readonly IInputStorageProviderFactory inputStorageProviderFactory;
        private readonly ITemplatesLoader templatesLoader;
        private readonly ISettingsManager settingsManager;
        private readonly IStorageModelConverter storageModelConverter;
        private readonly ILogger logger;
        private readonly INotificationService notificationService;
        private readonly IApplicationInfoProvider applicationInfoProvider;
        private readonly IEmptyProjectProvider emptyProjectProvider;
        private readonly IUserDefaultUnitsHelper userDefaultUnitsHelper;
    }
}
