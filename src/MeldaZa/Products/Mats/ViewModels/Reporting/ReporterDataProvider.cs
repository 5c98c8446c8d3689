/*
 * Builds the reporting model and stores it on the reporting application context. The storage model
 * is either passed in or converted from the current project. It is wrapped with the solver
 * results, the analytical model and license and file details. It is then extended with optionally
 * generated diagrams, a cover page image and any screenshots callers added to Screenshots. The
 * update-only display flag is set on the context alongside the model.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model.Misc;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.ViewModels.Reporting.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Storage.API;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
    internal sealed class ReporterDataProvider : IReporterDataProvider
    {
        private readonly IMatsReportingApplicationContext reporterApplicationContext;
        private readonly IProjectContext projectContext;
        private readonly IStorageModelConverter converter;
        private readonly IProjectChangesTracker changesTracker;
        private readonly ISolverResultsService solverResultsService;
        private readonly ISettingsManager settingsManager;

        /// <summary>
        /// Caller-supplied images are appended after the generated diagrams on every preparation.
        /// The list is not cleared here, so its items reach each later report model too.
        /// </summary>
        public IList<ReporterImageData> Screenshots { get; } = new List<ReporterImageData>();

        public ReporterDataProvider(IMatsReportingApplicationContext reporterApplicationContext,
                                    IProjectContext projectContext,
                                    IStorageModelConverter converter,
                                    IProjectChangesTracker changesTracker,
                                    ISolverResultsService solverResultsService, ISettingsManager settingsManager)
        {
            this.reporterApplicationContext = reporterApplicationContext ?? throw new ArgumentNullException(nameof(reporterApplicationContext));
            this.projectContext = projectContext ?? throw new ArgumentNullException(nameof(projectContext));
            this.converter = converter ?? throw new ArgumentNullException(nameof(converter));
            // These three are stored as given. They are read in GetGeneralInfo and when the report
            // model is built.
            this.changesTracker = changesTracker;
            this.solverResultsService = solverResultsService;
            this.settingsManager = settingsManager;
        }

        public void PrepareModelForReporter(MainStorageModel model, bool generateDiagrams)
        {
            // A model supplied by the caller is always prepared as a full report, never as an
            // update.
            PrepareModelForReporterImpl(false, model, generateDiagrams);
        }
        
        public void PrepareModelForReporter(bool forUpdate)
        {
            // Converts the live project model into storage form and always generates diagrams.
            // forUpdate only sets the display flag.
            MainStorageModel model = converter.Convert(projectContext.Model);
            PrepareModelForReporterImpl(forUpdate, model, true);
        }

        public GeneralInfo GetGeneralInfo()
        {
            ApplicationData m = reporterApplicationContext.ApplicationData;
            // The blank test checks CurrentProjectFileName, but the reported value is
            // CurrentlyLoadedFilePath. An empty or whitespace-only name yields the localized
            // untitled string instead.
            return new GeneralInfo
            {
                LicenseeName = m.LicensedTo,
                LockingCode = m.LockingCode,
                ProductAndVersion = $"{MatsGlobalInfo.LongName}{DebugString()}",
                LicenseId = m.LicenseId,
                FileName = string.IsNullOrWhiteSpace(changesTracker.CurrentProjectFileName) ? Strings.StringUntitled : changesTracker.CurrentlyLoadedFilePath,
                IsTrial = m.IsTrial
            };
        }

        private void PrepareModelForReporterImpl(bool forUpdate, MainStorageModel model, bool generateDiagrams)
        {
            // Results and analytical model are taken from the solver service as it holds them when
            // this runs.
            MatsReportingModel reportModel = new MatsReportingModel(model)
            {
                Results = solverResultsService.Results,
                AnalyticalModel = solverResultsService.AnalyticalModel,
                GeneralInfo = GetGeneralInfo()
            };

            if (generateDiagrams)
            {
                var diagramsGenerator = new BackgroundDiagramsGenerator();
                // Diagram definitions follow the reporter settings. They are added before the
                // caller screenshots, which fixes their order in the report.
                var images = diagramsGenerator.CreateDiagramsDefinitions(settingsManager, projectContext,solverResultsService, settingsManager.ReporterSettings);
                reportModel.Screenshots.AddRange(images);
            }
            
            reportModel.CoverPageImage = CreateCoverPageImage();
            reportModel.Screenshots.AddRange(Screenshots);
            // A new model replaces any previous one on the context, and the update flag is set
            // after it.
            reporterApplicationContext.Model = reportModel;
            reporterApplicationContext.DisplayOptions.UpdateOnly = forUpdate;
        }

        private ReporterImageData CreateCoverPageImage()
        {
            // Uses the isometric north-east view with the localized model title, and sets
            // NullForEmptyModel.
            LazyBackgroundReporterImageData coverPageImage = new LazyBackgroundReporterImageData(solverResultsService, projectContext, settingsManager)
            {
                Title = Strings.StringModel,
                ViewType = devDept.Eyeshot.viewType.IsoNE,
                NullForEmptyModel = true
            };
            
            // Turning the grid off and extrusion on changes only this image's own Options.
            coverPageImage.Options.ShowGrid = false;
            coverPageImage.Options.Extrude = true;

            return coverPageImage;
        }

        /// <summary>
        /// Its result is appended directly after MatsGlobalInfo.LongName in ProductAndVersion.
        /// </summary>
        private string DebugString()
        {
            return string.Empty;
        }
    }
}
