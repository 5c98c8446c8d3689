/*
 * A report image whose bytes are rendered by BackgroundDiagramsGenerator on the first read of Data
 * and then cached. The generator receives this object itself, so it reads the solver results,
 * project context, settings, view type, options and NullForEmptyModel from it. These must be set
 * before Data is first read, because later changes don't affect cached bytes.
 */
using devDept.Eyeshot;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Rendering;

namespace MeldaZa.Products.Mats.Editor.Core
{
    internal sealed class LazyBackgroundReporterImageData : ReporterImageData
    {
        private byte[] cachedData;
        public MatsRenderOptions Options { get; } = new();

        public LazyBackgroundReporterImageData(ISolverResultsService solverResults, IProjectContext project, ISettingsManager settings)
        {
            SolverResults = solverResults;
            ProjectContext = project;
            Settings = settings;
        }

        public ISolverResultsService SolverResults { get; }

        public IProjectContext ProjectContext { get; set; }

        public ISettingsManager Settings { get; }

        public viewType ViewType { get; set; }

        public bool NullForEmptyModel { get; set; }

        /// <summary>
        /// When generation returns null, nothing is cached and the next read renders again.
        /// </summary>
        public override byte[] Data => cachedData ?? (cachedData = GenerateDiagram());

        private byte[] GenerateDiagram()
        {
            return BackgroundDiagramsGenerator.CreateDiagramImage(this);
        }
    }
}
