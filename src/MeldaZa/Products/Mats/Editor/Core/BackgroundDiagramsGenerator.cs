/*
 * Builds the list of report diagrams for a project and later renders each one to PNG bytes in a
 * hidden editor, together with a caption and an origin symbol image. CreateDiagramsDefinitions
 * only records a title, view type and render options per diagram. CreateDiagramImage renders one
 * such record, through the application dispatcher when one exists. All rendering goes through
 * editors held in static fields that are created on first use and then reused, so every call
 * shares the same diagram context, origin symbol editors and origin symbol cache. The reporter
 * label size in the shared settings is raised for each render and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using App.Factories;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using MeldaZa.CoreAssets.AppManager.Mats.Reporting.Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core.Entities;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.Infrastructure;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Rendering.API;
using MeldaZa.Products.Mats.Storage;

namespace MeldaZa.Products.Mats.Editor.Core
{
    internal sealed class BackgroundDiagramsGenerator
    {
        /// <summary>
        /// Multiplies the reporter label font size when a diagram is rendered; see
        /// DiagramGenerationContext.Initialize.
        /// </summary>
        public const double LabelSizeCoefficient = 1.5;

        /// <summary>
        /// Enum values cast from fixed numbers. PlanViewType is the default view for
        /// AddDiagramDefinition and for origin symbols when the camera is in its default position.
        /// Both view types here are non-zero, so diagrams defined in this class take the ZoomFit3D
        /// branch in CreateDiagramImageImpl.
        /// </summary>
        private const viewType PlanViewType = (viewType)4;
        private const viewType ExtrudedViewType = (viewType)35;
        private const zoomStyleType DiagramZoomStyle = (zoomStyleType)1;
        private const devDept.Eyeshot.Camera.perspectiveFitType DiagramPerspectiveFitMode = (devDept.Eyeshot.Camera.perspectiveFitType)0;
        private const devDept.Eyeshot.Camera.perspectiveFitType ViewportPerspectiveFitMode = (devDept.Eyeshot.Camera.perspectiveFitType)1;
        private const colorMethodType BackgroundRegionColorMethod = (colorMethodType)0;

        /// <summary>
        /// Static PNG cache keyed by view type and shared by all calls. Nothing in this class
        /// removes entries, so each view type is rendered once per process unless its export
        /// returned null.
        /// </summary>
        private static readonly Dictionary<viewType, byte[]> OriginSymbolsCache = new Dictionary<viewType, byte[]>();
        /// <summary>
        /// Cleared only after the first render that gets through without an exception; until then
        /// each render exports twice.
        /// </summary>
        private static bool isFirst = true;

        /// <summary>
        /// Created lazily and reused by every later render. It keeps the project, solver results
        /// and settings passed on the first successful creation.
        /// </summary>
        private static DiagramGenerationContext diagramContext;
        /// <summary>
        /// Two separate editors keep the square added for custom rotations out of the cached
        /// default-view symbols.
        /// </summary>
        private static OriginSymbolGenerationContext defaultOriginSymbolContext;
        private static OriginSymbolGenerationContext customOriginSymbolContext;

        /// <summary>
        /// Rendering must run on the dispatcher thread when a WPF application exists. Invoke blocks
        /// until the render finishes, so the captured local holds the result on return. Without an
        /// application, the render runs on the calling thread.
        /// </summary>
        public static byte[] CreateDiagramImage(LazyBackgroundReporterImageData data)
        {
            if (System.Windows.Application.Current?.Dispatcher == null)
            {
                return CreateDiagramImageImpl(data);
            }

            byte[] diagramBytes = null;
            System.Windows.Application.Current.Dispatcher.Invoke(() => diagramBytes = CreateDiagramImageImpl(data));
            return diagramBytes;
        }

        /// <summary>
        /// Builds a caption for what the editor currently shows. In contour mode the result is the
        /// caption line plus the legend info. Otherwise it is the view name, optionally the
        /// filtered load case, then the shown object kinds joined by "; ". For example, slabs and
        /// nodes shown with ID labels give a second line of the form "Slabs (ID); Nodes (ID)". The
        /// final Trim removes the trailing line break left by AppendLine.
        /// </summary>
        public static string GenerateDiagramInformation(IEditorContext editorContext, string firstLine = null)
        {
            MatsRenderOptions options = editorContext.RenderOptions;
            var builder = new StringBuilder();

            if (options.ShowContours)
            {
                ContoursDrawingData contours = editorContext.Contours.Data;
                if (contours != null)
                {
                    // A caller-supplied first line replaces the generated legend caption and load
                    // case line.
                    if (!string.IsNullOrWhiteSpace(firstLine))
                    {
                        builder.AppendLine(firstLine);
                    }
                    else
                    {
                        builder.Append(contours.LegendCaption + string.Empty.Semicolon(true));
                        if (contours.Parameters.SelectionType == ContourSelectionType.Envelope)
                        {
                            builder.Append(Strings.StringEnvelope);
                        }
                        else
                        {
                            builder.Append(Strings.StringLoadCase.Colon(true));
                            // Selected is used as an index into the service or the ultimate
                            // combination list, depending on the selection type.
                            short selected = contours.Parameters.Selected;
                            string label = contours.Parameters.SelectionType == ContourSelectionType.Service
                                ? editorContext.ProjectContext.Model.ServiceLoadCombinationDefinitions[selected].Label
                                : editorContext.ProjectContext.Model.UltimateLoadCombinationDefinitions[selected].Label;
                            builder.Append(label);
                        }

                        builder.AppendLine();
                    }

                    builder.AppendLine(contours.LegendInfo);
                }
                else
                {
                    // Contours are enabled but have no data yet, so only the generic contour
                    // caption is written.
                    builder.AppendLine(Strings.StringContour);
                }
            }
            else
            {
                builder.Append(options.ShowMesh ? Strings.StringSolveMesh : Strings.StringModelView);

                // The load case suffix applies only to the model view, and only when the case
                // filter matches a defined load case by label.
                if (!options.ShowMesh && !string.IsNullOrWhiteSpace(options.NodesLoadCasePointLoadColorFilter))
                {
                    LoadCaseDefinitionModel loadCase = editorContext.ProjectContext.Model.LoadCaseDefinitions
                        .FirstOrDefault(item => LabelComparer.AreEqual(item.Case, options.NodesLoadCasePointLoadColorFilter));
                    if (loadCase != null)
                    {
                        builder.Append(" (" + Strings.StringLoadCase + ": " + loadCase.DisplayValue + ")");
                    }
                }

                builder.AppendLine();

                MatsModel model = editorContext.ProjectContext.Model;
                var parts = new List<string>();

                if (options.ShowSlabs && model.Shapes.Any())
                {
                    string description = ObjectTextCategoryHelper.GetDescription(options.SelectedSlabTextCategory);
                    parts.Add(Strings.StringSlabs + (options.ShowSlabLabels ? " (" + description + ")" : string.Empty));
                }

                if (options.ShowColumns)
                {
                    // Columns are listed only if some node has a non-blank column label, even when
                    // ShowColumns is on. Piles below follow the same rule.
                    if (model.Nodes.Any(item => !string.IsNullOrWhiteSpace(item.Assignments?.ColumnLabel)))
                    {
                        string description = ObjectTextCategoryHelper.GetDescription(options.SelectedColumnTextCategory);
                        parts.Add(Strings.StringColumns + (options.ShowColumnLabels ? " (" + description + ")" : string.Empty));
                    }
                }

                if (options.ShowPiles)
                {
                    if (model.Nodes.Any(item => !string.IsNullOrWhiteSpace(item.Assignments?.PileLabel)))
                    {
                        string description = ObjectTextCategoryHelper.GetDescription(options.SelectedPileTextCategory);
                        parts.Add(Strings.StringPiles + (options.ShowPileLabels ? " (" + description + ")" : string.Empty));
                    }
                }

                if (options.ShowNodes && model.Nodes.Any())
                {
                    string description = ObjectTextCategoryHelper.GetDescription(options.SelectedNodeTextCategory);
                    parts.Add(Strings.StringNodes + (options.ShowNodeLabels ? " (" + description + ")" : string.Empty));
                }

                builder.Append(string.Join("; ", parts));
            }

            return builder.ToString().Trim();
        }

        /// <summary>
        /// Renders an origin symbol for an arbitrary camera rotation. A null rotation gives null. A
        /// rotation equal to the default camera position falls back to the cached plan-view symbol.
        /// Every other rotation is rendered fresh on each call and is not cached.
        /// </summary>
        public static byte[] GenerateOriginSymbol(Quaternion quaternion)
        {
            if (quaternion == null)
            {
                return null;
            }

            if (EyeshotEditor.IsCameraInDefaultPosition(quaternion))
            {
                return GenerateOriginSymbol(PlanViewType);
            }

            EnsureCustomOriginSymbolContext();
            MatsEditor editor = customOriginSymbolContext.Editor;
            editor.AdjustNearAndFarPlanes();

            // On the first custom render the editor is empty, so a 20 by 20 square centred on the
            // origin is added. Its fill is white with alpha 1 and it has a transparent edge. Later
            // calls see a non-empty entity list and reuse the same square.
            if (editor.Entities.Count <= 0)
            {
                var region = new CustomRegion(Region.CreateRectangle(-10d, -10d, 20d, 20d, 0d, false));
                region.EdgeColor = System.Drawing.Color.Transparent;
                region.ColorMethod = BackgroundRegionColorMethod;
                region.Color = System.Drawing.Color.FromArgb(1, 255, 255, 255);
                editor.Entities.Add(region);
            }

            // Rotation is set first. The camera is then placed at the origin at distance 20 and
            // fitted before the export.
            editor.Camera.Rotation = quaternion;
            editor.Camera.Location = new Point3D();
            editor.Camera.Distance = 20d;
            editor.Camera.Target = new Point3D();
            editor.ZoomFit();
            editor.Invalidate();
            return editor.ExportToPngForReporter(true);
        }

        public static byte[] GenerateOriginSymbol(viewType viewType)
        {
            // A cached null cannot be told apart from a missing entry, so a failed export is
            // retried on the next call.
            byte[] image = OriginSymbolsCache.GetValueOrDefault(viewType);
            if (image != null)
            {
                return image;
            }

            EnsureDefaultOriginSymbolContext();
            MatsEditor editor = defaultOriginSymbolContext.Editor;
            editor.AdjustNearAndFarPlanes();
            editor.ZoomFit3D(viewType, false);
            editor.Invalidate();
            image = editor.ExportToPngForReporter(true);
            OriginSymbolsCache[viewType] = image;
            return image;
        }

        /// <summary>
        /// Produces lazy diagram records in a fixed order: extruded 3D, slabs with column IDs,
        /// slabs with pile IDs, node IDs, restraints, then one loads diagram per load case that has
        /// loads. Each diagram is added only if its setting is on and the model has matching
        /// content. One options object is reused: Cleanup resets it before each diagram, and each
        /// record takes its own options through CopyFrom before the next change.
        /// </summary>
        public IList<ReporterImageData> CreateDiagramsDefinitions(ISettingsManager settingsManager, IProjectContext project, ISolverResultsService solverResults, ReporterSettings settings)
        {
            var diagrams = new List<ReporterImageData>();
            // With no diagram selected in the settings, the result is an empty list and no content
            // checks run.
            if (!settings.AnySelected())
            {
                return diagrams;
            }

            var options = new MatsRenderOptions();

            if (settings.IncludeDiagramExtrude3DView)
            {
                // The extruded view is added when the model has any shapes or any nodes.
                if (project.Model.Shapes.Any()
                    || project.Model.Nodes.Any()
                    || project.Model.Nodes.Any(node => !string.IsNullOrWhiteSpace(node.Assignments?.ColumnLabel) || !string.IsNullOrWhiteSpace(node.Assignments?.PileLabel)))
                {
                    Cleanup(options, settings);
                    options.Extrude = true;
                    options.ShowColumns = true;
                    options.ShowPiles = true;
                    options.ShowSlabs = true;
                    AddDiagramDefinition(diagrams, solverResults, project, settingsManager, options, Strings.StringExtrude3DView, ExtrudedViewType);
                }
            }

            if (settings.IncludeDiagramSlabsAndColumnID)
            {
                if (project.Model.Shapes.Any()
                    || project.Model.Nodes.Any(node => !string.IsNullOrWhiteSpace(node.Assignments?.ColumnLabel)))
                {
                    Cleanup(options, settings);
                    options.ShowColumns = true;
                    options.ShowColumnLabels = true;
                    options.ShowSlabs = true;
                    options.ShowSlabLabels = true;
                    options.SelectedSlabTextCategory = ObjectTextCategory.ID;
                    options.SelectedColumnTextCategory = ObjectTextCategory.ID;
                    AddDiagramDefinition(diagrams, solverResults, project, settingsManager, options, Strings.StringSlabsAndColumnsID, PlanViewType);
                }
            }

            if (settings.IncludeDiagramSlabsAndPileID)
            {
                if (project.Model.Nodes.Any(node => !string.IsNullOrWhiteSpace(node.Assignments.PileLabel)))
                {
                    Cleanup(options, settings);
                    options.ShowPiles = true;
                    options.ShowPileLabels = true;
                    options.ShowSlabs = true;
                    options.ShowSlabLabels = true;
                    options.SelectedSlabTextCategory = ObjectTextCategory.ID;
                    options.SelectedPileTextCategory = ObjectTextCategory.ID;
                    AddDiagramDefinition(diagrams, solverResults, project, settingsManager, options, Strings.StringSlabsAndPilesID, PlanViewType);
                }
            }

            if (settings.IncludeDiagramNodesID && project.Model.Nodes.Any())
            {
                Cleanup(options, settings);
                options.ShowSlabs = true;
                options.ShowNodes = true;
                options.ShowNodeLabels = true;
                options.SelectedNodeTextCategory = ObjectTextCategory.ID;
                AddDiagramDefinition(diagrams, solverResults, project, settingsManager, options, Strings.StringNodesID, PlanViewType);
            }

            if (settings.IncludeDiagramRestraintsID)
            {
                if (project.Model.Nodes.Any(node => node.Assignments.Restraints.Any()
                    || !string.IsNullOrWhiteSpace(node.Assignments.NodalSpringLabel)
                    || node.Assignments.SlavedNodes.Any()))
                {
                    Cleanup(options, settings);
                    options.ShowSlabs = true;
                    options.ShowNodes = true;
                    options.ShowSlavedAndFixed = true;
                    options.ShowSprings = true;
                    options.ShowRestraintLabels = true;
                    AddDiagramDefinition(diagrams, solverResults, project, settingsManager, options, Strings.StringRestraints, PlanViewType);
                }
            }

            if (settings.IncludeDiagramLoads)
            {
                // Cleanup runs once for all load diagrams. Inside the loop only the load case
                // filter changes between records.
                Cleanup(options, settings);
                options.ShowSlabs = true;
                options.ShowNodes = true;
                options.ShowLoads = true;
                options.ShowAreaLoads = true;
                options.ShowPointLoads = true;
                options.ShowPointLoadTexts = true;

                foreach (LoadCaseDefinitionModel loadCase in project.Model.LoadCaseDefinitions)
                {
                    // A case gets a diagram only if some shape surface load or node concentrated
                    // load uses its label. For example, cases A, B and C with loads only in A and
                    // C give two records, titled with A's and C's display values.
                    if (project.Model.Shapes.Any(shape => shape.Assignments.SurfaceLoads.Any(load => LabelComparer.AreEqual(load.LoadCase.Case, loadCase.Case)))
                        || project.Model.Nodes.Any(node => node.Assignments.ConcentratedLoads.Any(load => LabelComparer.AreEqual(load.LoadCase.Case, loadCase.Case))))
                    {
                        options.NodesLoadCasePointLoadColorFilter = loadCase.Case;
                        AddDiagramDefinition(diagrams, solverResults, project, settingsManager, options, Strings.StringLoadsHyphenCase.Space() + loadCase.DisplayValue, ExtrudedViewType);
                    }
                }
            }

            // ToList returns a new list rather than the working list.
            return diagrams.ToList();
        }

        /// <summary>
        /// Renders one diagram record and, as side effects, fills its caption, project name and
        /// origin symbol. Any exception is logged and gives null. The finally block restores the
        /// label size even after a failure, and the null check there covers a failure while the
        /// context was being created.
        /// </summary>
        private static byte[] CreateDiagramImageImpl(LazyBackgroundReporterImageData data)
        {
            try
            {
                // With NullForEmptyModel set, a model with neither nodes nor shapes yields null
                // without creating or touching the shared context.
                if (data.NullForEmptyModel && !data.ProjectContext.Model.Nodes.Any() && !data.ProjectContext.Model.Shapes.Any())
                {
                    return null;
                }

                EnsureContext(data.Settings, data.ProjectContext, data.SolverResults);
                DiagramGenerationContext context = diagramContext;
                // Initialize refreshes snapping, geometry and the analytical model from the
                // context's project and raises the label size. It must run before the redraw so
                // the drawing uses the current model.
                diagramContext.Initialize();
                context.RenderOptions.CopyFrom(data.Options);
                context.Renderer.RedrawAll(true, false);
                context.Editor.UpdateBoundingBox();

                // A non-default view type is fitted in 3D and then fitted again on the default
                // viewport with ViewportPerspectiveFitMode and the editor's fit margin. The
                // default value falls back to ZoomFitExt.
                if (data.ViewType != default(viewType))
                {
                    context.Editor.ZoomFit3D(data.ViewType, false);
                    context.Editor.DefaultViewport.ZoomFit(context.Editor.Entities, false, ViewportPerspectiveFitMode, context.Editor.Zoom.FitMargin, false);
                }
                else
                {
                    context.Editor.ZoomFitExt(false);
                }

                byte[] image = context.Editor.ExportToPngForReporter(true);
                // On the first render, the second export replaces the first one.
                if (isFirst)
                {
                    image = context.Editor.ExportToPngForReporter(true);
                }

                // A null image, or one of 1000 bytes or fewer, causes one more full redraw,
                // bounding box update and export. Its result is kept whatever its size.
                if (image == null || image.Length <= 1000)
                {
                    context.Renderer.RedrawAll(true, false);
                    context.Editor.UpdateBoundingBox();
                    image = context.Editor.ExportToPngForReporter(true);
                }

                string information = GenerateDiagramInformation(context.EditorContext, null);
                data.Diagram = information;
                data.Project = context.Project.Model.ProjectInfo.ProjectName;
                // The origin symbol comes from the view-type cache, so diagrams with the same view
                // type share one image.
                data.OriginIndicatorData = GenerateOriginSymbol(data.ViewType);
                isFirst = false;
                return image;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
            finally
            {
                diagramContext?.ResetLabelSize();
            }
        }

        /// <summary>
        /// Creates and initialises the editor once. A failure in Initialize leaves the field set to
        /// a partly initialised context.
        /// </summary>
        private static void EnsureDefaultOriginSymbolContext()
        {
            if (defaultOriginSymbolContext == null)
            {
                defaultOriginSymbolContext = new OriginSymbolGenerationContext();
                defaultOriginSymbolContext.Initialize();
            }
        }

        private static void EnsureCustomOriginSymbolContext()
        {
            if (customOriginSymbolContext == null)
            {
                customOriginSymbolContext = new OriginSymbolGenerationContext();
                customOriginSymbolContext.Initialize();
            }
        }

        /// <summary>
        /// The field is assigned only after the constructor returns. If InitializeCore throws, the
        /// field stays null and the next render tries again with that call's arguments. Once set,
        /// later arguments are ignored.
        /// </summary>
        private static void EnsureContext(ISettingsManager settingsManager, IProjectContext project, ISolverResultsService solverResults)
        {
            if (diagramContext == null)
            {
                diagramContext = new DiagramGenerationContext(project, solverResults, settingsManager, DiagramParametersProvider.DiagramImageSize);
            }
        }

        /// <summary>
        /// Hides everything, then turns the grid, its dimensions and its labels on or off together
        /// from the single DiagramShowGrid setting.
        /// </summary>
        private static void Cleanup(MatsRenderOptions options, ReporterSettings settings)
        {
            options.HideAll();
            options.ShowGrid = settings.DiagramShowGrid;
            options.ShowGridDimensions = settings.DiagramShowGrid;
            options.ShowGridLabels = settings.DiagramShowGrid;
        }

        /// <summary>
        /// The record holds the services, title, view type and options; nothing is rendered until
        /// CreateDiagramImage is called with it.
        /// </summary>
        private void AddDiagramDefinition(List<ReporterImageData> diagrams, ISolverResultsService solverResults, IProjectContext project, ISettingsManager settings, MatsRenderOptions options, string title, viewType viewType = PlanViewType)
        {
            var diagram = new LazyBackgroundReporterImageData(solverResults, project, settings)
            {
                Title = title,
                ViewType = viewType
            };
            diagram.Options.CopyFrom(options);
            diagrams.Add(diagram);
        }

        /// <summary>
        /// Owns a small hidden editor used only for origin symbols. It exports at 250 by 250 and
        /// uses the same zoom fit mode, zoom style and speed as the diagram editor. Hardware
        /// acceleration follows the background viewport setting.
        /// </summary>
        private sealed class OriginSymbolGenerationContext
        {
            public MatsEditor Editor { get; private set; }

            public void Initialize()
            {
                Editor = new MatsEditor(false, EditorHardwareAccelerationHelper.BackgroundViewport.IsHardwareAccelerationEnabled);
                Editor.InitBatchImageExport(new System.Windows.Size(250d, 250d));
                Editor.Camera.Location = new Point3D();
                Editor.Camera.Distance = 30d;
                Editor.Zoom.PerspectiveFitMode = DiagramPerspectiveFitMode;
                Editor.Zoom.ZoomStyle = DiagramZoomStyle;
                Editor.Zoom.Speed = 1d;
                // The backface colour is set after the interface elements are compiled.
                Editor.CompileUserInterfaceElements();
                Editor.Backface.Color = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Builds a complete off-screen editing pipeline: snapping cache, rendering context,
        /// analytical model calculator, editor context and renderer. It uses an undo manager that
        /// records nothing. It also keeps the label size that was in effect before Initialize
        /// raised it, so ResetLabelSize can restore it.
        /// </summary>
        private sealed class DiagramGenerationContext : IDisposable
        {
            private int originalLabelFontSize;

            public DiagramGenerationContext(IProjectContext project, ISolverResultsService solverResultsService, ISettingsManager settings, System.Windows.Size size)
            {
                Project = project;
                SolverResultsService = solverResultsService;
                Settings = settings;
                // Records the label size at creation so that ResetLabelSize has a value even if
                // Initialize fails before storing its own.
                originalLabelFontSize = settings.GeneralSettings.LabelsSize;
                InitializeCore(size);
            }

            private IUndoManager UndoManager { get; } = new EmptyUndoManager();

            public IProjectContext Project { get; }

            public ISolverResultsService SolverResultsService { get; }

            public ISettingsManager Settings { get; }

            public EditorContext EditorContext { get; private set; }

            public ISnappingProviderCache SnappingCache { get; private set; }

            public IModelRenderingContext RenderingContext { get; private set; }

            public IAnalyticalModelCalculator AnalyticalModelCalculator { get; private set; }

            public MatsRenderOptions RenderOptions => EditorContext.RenderOptions;

            public IModelRenderer Renderer { get; private set; }

            public MatsEditor Editor => (MatsEditor)EditorContext.Editor;

            /// <summary>
            /// The original size is stored before it is overwritten. For example, a reporter label
            /// font size of 9 gives 9 × 1.5 = 13.5, rounded up to 14. Calling Initialize twice
            /// without a reset in between would store the raised size as the original.
            /// </summary>
            public void Initialize()
            {
                SnappingCache.UpdateSnappingCache(Project);
                RenderingContext.Geometry.Update(Project.Model.Shapes, null);
                AnalyticalModelCalculator.Calculate(DefaultCancellationToken.None);
                originalLabelFontSize = Settings.GeneralSettings.LabelsSize;
                Settings.GeneralSettings.LabelsSize = (int)Math.Ceiling(1d * Settings.ReporterSettings.LabelFontSize * LabelSizeCoefficient);
            }

            public void ResetLabelSize()
            {
                Settings.GeneralSettings.LabelsSize = originalLabelFontSize;
            }

            /// <summary>
            /// Exceptions from disposing the editor context are swallowed so the label size is
            /// still restored.
            /// </summary>
            public void Dispose()
            {
                Ignore.Exception<Exception>(() => EditorContext?.Dispose(), null);
                ResetLabelSize();
            }

            /// <summary>
            /// The order matters. The editor context needs the snapping cache, rendering context
            /// and calculator. The Editor property reads the editor from that context. The renderer
            /// needs the editor context, and the grid renderer can only be set once the renderer
            /// exists.
            /// </summary>
            private void InitializeCore(System.Windows.Size size)
            {
                try
                {
                    SnappingCache = new SnappingProviderCache(Settings);
                    RenderingContext = new ModelRenderingContext(new GeometryRenderingContext(Project, Settings));
                    AnalyticalModelCalculator = new AnalyticalModelCalculator(Project, UndoManager, new UndoManagerScopeService(), new StorageModelConverter(UndoManager, new ApplicationFacade()))
                    {
                        // With InformAsync turned off, the calculator call in Initialize is not
                        // told to report asynchronously while a diagram is rendered.
                        InformAsync = false
                    };
                    EditorContext = new EditorContext(Settings, Project, UndoManager, SnappingCache, RenderingContext, AnalyticalModelCalculator, false, EditorHardwareAccelerationHelper.BackgroundViewport.IsHardwareAccelerationEnabled);
                    Editor.UseLayoutRounding = true;
                    Editor.SnapsToDevicePixels = true;
                    Renderer = new ModelRenderer(Project, EditorContext, RenderingContext, AnalyticalModelCalculator, SolverResultsService);
                    EditorContext.SetGridRenderer(Renderer.Grid);
                    Editor.Zoom.PerspectiveFitMode = DiagramPerspectiveFitMode;
                    Editor.Zoom.ZoomStyle = DiagramZoomStyle;
                    Editor.Zoom.Speed = 1d;
                    Editor.InitBatchImageExport(size);
                    // The viewport background top colour is a fixed light grey.
                    Editor.ActiveViewport.Background.TopColor = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 238, 238, 238));
                }
                catch (Exception e)
                {
                    // The exception is rethrown after being written out, so the constructor fails
                    // and EnsureContext leaves the shared context null.
                    Console.WriteLine(e);
                    throw;
                }
            }
        }
    }
}
