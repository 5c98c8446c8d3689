/*
 * Backs the template editor's side panel. It holds one view model per parameter section, rebuilds
 * the model in the active template viewport whenever a section parameter changes, and exposes
 * display options and load-case navigation. The sections are created and wired to a shared change
 * handler when the view is initialised. Load then points the panel at a TemplateEngine, resets the
 * display options and feeds the engine to every section. A parameter change is validated across
 * the visible sections; the engine is then executed and its converted result set as the project
 * model before the renderer redraws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.GUI.SharedResources;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Editor.Templates
{
    internal sealed class TemplatesEditorPanelViewModel : MatsViewModelBase<ITemplatesEditorPanelView>, ITemplatesEditorPanelViewModel
    {
        #region Private Fields

        private string name;

        private DimensionsSectionViewModel dimensions;

        private ImageSource modelImage;

        private TemplateEngine currentEngine;

        /// <summary>
        /// Holds the section view models in creation order. It is used for subscribing to parameter
        /// changes and for validation, and is filled only in OnViewInitialized.
        /// </summary>
        private readonly List<ITemplateSection> sections = new List<ITemplateSection>();

        #endregion

        #region Constructors

        public TemplatesEditorPanelViewModel(Lazy<ITemplatesEditorPanelView> view, IViewModelServices services)
            : base(view, services)
        {
            // Answers validation requests from the message bus with the combined result of the
            // visible sections. When the request asks for it, the focused input is committed
            // first.
            this.Services.MessageBus.TemplateParametersValidationRequested += (s, e) =>
            {
                e.IsValid = this.CheckIsValid(e.CommitEdition);
            };

            // Both commands take their enablement from the position of the current load case.
            // InvalidateCommands rechecks them when LoadCase changes and at the end of Load.
            this.GoToNextLoadCommand = new DelegateCommand(this.ExecuteGoToNextLoadCommand, this.CanExecuteGoToNextLoadCommand);
            this.GoToPreviousLoadCommand = new DelegateCommand(this.ExecuteGoToPreviousLoadCommand, this.CanExecuteGoToPreviousLoadCommand);
        }

        #endregion

        #region Public Properties

        public DelegateCommand GoToNextLoadCommand { get; }

        public DelegateCommand GoToPreviousLoadCommand { get; }

        public string Name
        {
            get => this.name;
            private set
            {
                if (string.Equals(this.name, value))
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.Name));
                this.name = value;
                this.RaisePropertyChanged(nameof(this.Name));
            }
        }

        public DimensionsSectionViewModel Dimensions
        {
            get => this.dimensions;
            private set
            {
                if (this.dimensions == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.Dimensions));
                this.dimensions = value;
                this.RaisePropertyChanged(nameof(this.Dimensions));
            }
        }

        private ColumnParametersEditorViewModel columns;
        public ColumnParametersEditorViewModel Columns
        {
            get => this.columns;
            private set
            {
                if (this.columns == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.Columns));
                this.columns = value;
                this.RaisePropertyChanged(nameof(this.Columns));
            }
        }

        private SoilParametersEditorViewModel soil;
        private SoilParametersEditorViewModel soilAtBaseOfPiles;

        public SoilParametersEditorViewModel Soil
        {
            get => this.soil;
            private set
            {
                if (this.soil == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.Soil));
                this.soil = value;
                this.RaisePropertyChanged(nameof(this.Soil));
            }
        }

        public SoilParametersEditorViewModel SoilAtBaseOfPiles
        {
            get => this.soilAtBaseOfPiles;
            private set
            {
                if (this.soilAtBaseOfPiles == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.SoilAtBaseOfPiles));
                this.soilAtBaseOfPiles = value;
                this.RaisePropertyChanged(nameof(this.SoilAtBaseOfPiles));
            }
        }

        private PointLoadParametersEditorViewModel pointLoads;
        public PointLoadParametersEditorViewModel PointLoads
        {
            get => this.pointLoads;
            private set
            {
                if (this.pointLoads == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.PointLoads));
                this.pointLoads = value;
                this.RaisePropertyChanged(nameof(this.PointLoads));
            }
        }

        private AreaLoadParametersEditorViewModel areaLoads;
        public AreaLoadParametersEditorViewModel AreaLoads
        {
            get => this.areaLoads;
            private set
            {
                if (this.areaLoads == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.AreaLoads));
                this.areaLoads = value;
                this.RaisePropertyChanged(nameof(this.AreaLoads));
            }
        }

        private PileParametersEditorViewModel piles;
        public PileParametersEditorViewModel Piles
        {
            get => this.piles;
            private set
            {
                if (this.piles == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.Piles));
                this.piles = value;
                this.RaisePropertyChanged(nameof(this.Piles));
            }
        }

        public ImageSource ModelImage
        {
            get => this.modelImage;
            private set
            {
                if (this.modelImage == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.ModelImage));
                this.modelImage = value;
                this.RaisePropertyChanged(nameof(this.ModelImage));
            }
        }

        public bool ShowGrid
        {
            get => this.Options.ShowGrid;
            set
            {
                if (this.Options.ShowGrid == value)
                {
                    return;
                }

                // Pattern shared by ShowGrid, ShowDimensions, Extrude and LoadCase. The value
                // lives in the active viewport's render options, so it is written there between
                // the Changing and Changed notifications, and the viewport is redrawn before
                // Changed is raised.
                this.RaisePropertyChanging(nameof(this.ShowGrid));
                {
                    this.Options.ShowGrid = value;
                }
                this.RenderAfterDisplaySettingsChange();
                this.RaisePropertyChanged(nameof(this.ShowGrid));
            }
        }

        public bool ShowDimensions
        {
            get => this.Options.ShowGridDimensions;
            set
            {
                if (this.Options.ShowGridDimensions == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.ShowDimensions));
                {
                    this.Options.ShowGridDimensions = value;
                }
                this.RenderAfterDisplaySettingsChange();
                this.RaisePropertyChanged(nameof(this.ShowDimensions));
            }
        }

        public bool Extrude
        {
            get => this.Options.Extrude;
            set
            {
                if (this.Options.Extrude == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.Extrude));
                {
                    this.Options.Extrude = value;
                }
                this.RenderAfterDisplaySettingsChange();
                this.RaisePropertyChanged(nameof(this.Extrude));
            }
        }

        public string LoadCase
        {
            get => this.Options.NodesLoadCasePointLoadColorFilter;
            set
            {
                if (this.Options.NodesLoadCasePointLoadColorFilter == value)
                {
                    return;
                }

                this.RaisePropertyChanging(nameof(this.LoadCase));
                {
                    this.Options.NodesLoadCasePointLoadColorFilter = value;
                }
                this.RenderAfterDisplaySettingsChange();
                // A new load case changes its position in the list, so the next and previous
                // commands must recheck whether they can run.
                this.InvalidateCommands();
                this.RaisePropertyChanged(nameof(this.LoadCase));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Load case list shown by the panel. ResetDisplayOptions refills it from the active
        /// template viewport's model.
        /// </summary>
        public RadObservableCollection<LoadCaseDefinitionModel> LoadCases { get; } = new RadObservableCollection<LoadCaseDefinitionModel>();

        /// <summary>
        /// Resolved again on each access from whichever viewport is active. It is null when the
        /// active viewport is not a template editor viewport.
        /// </summary>
        private MatsRenderOptions Options => ((this.Services.Viewports.ActiveViewport as ITemplateEditorViewport)?.EditorContext.RenderOptions);

        private MatsModel CurrentModel => (this.Services.Viewports.ActiveViewport as ITemplateEditorViewport)?.Project?.Model;

        #endregion

        #region Protected Methods

        protected override void InvalidateCommands()
        {
            this.GoToNextLoadCommand.InvalidateCanExecute();
            this.GoToPreviousLoadCommand.InvalidateCanExecute();
            base.InvalidateCommands();
        }

        protected override void OnViewInitialized(ITemplatesEditorPanelView view)
        {
            base.OnViewInitialized(view);

            // Each section is created only the first time. A repeated initialisation keeps the
            // existing sections and adds no duplicates to the list.
            if (this.Dimensions == null)
            {
                this.Dimensions = new DimensionsSectionViewModel(view.DimensionParametersEditorView, this.Services);
                this.sections.Add(this.Dimensions);
            }
            if (this.Columns == null)
            {
                this.Columns = new ColumnParametersEditorViewModel(view.ColumnParametersEditorView, this.Services);
                this.sections.Add(this.Columns);
            }
            if (this.Soil == null)
            {
                this.Soil = new SoilParametersEditorViewModel(view.SoilParametersEditorView, this.Services, SoilDefinitionSource.Soil);
                this.sections.Add(this.Soil);
            }
            if (this.SoilAtBaseOfPiles == null)
            {
                this.SoilAtBaseOfPiles = new SoilParametersEditorViewModel(view.SoilAtBaseOfPilesParametersEditorView, this.Services, SoilDefinitionSource.SoilAtPileBase);
                this.sections.Add(this.SoilAtBaseOfPiles);
            }
            if (this.PointLoads == null)
            {
                this.PointLoads = new PointLoadParametersEditorViewModel(view.PointLoadParametersEditorView, this.Services);
                this.sections.Add(this.PointLoads);
            }
            if (this.AreaLoads == null)
            {
                this.AreaLoads = new AreaLoadParametersEditorViewModel(view.AreaLoadParametersEditorView, this.Services);
                this.sections.Add(this.AreaLoads);
            }
            if (this.Piles == null)
            {
                this.Piles = new PileParametersEditorViewModel(view.PileParametersEditorView, this.Services);
                this.sections.Add(this.Piles);
            }

            foreach (ITemplateSection section in this.sections)
            {
                // Removing the handler before adding it keeps exactly one subscription per
                // section, even when this method runs more than once.
                section.ParameterChanged -= this.HandleTemplateParameterChanged;
                section.ParameterChanged += this.HandleTemplateParameterChanged;
            }
        }

        #endregion

        #region Public Methods

        public void Load(TemplateEngine engine)
        {
            try
            {
                // The engine is kept for HandleTemplateParameterChanged, which executes it again
                // on every parameter change.
                this.currentEngine = engine;
                // Display options are reset before the sections load, so the load case filter
                // starts at the first case of the active viewport's model.
                this.ResetDisplayOptions();

                string groupName = engine.Model.GroupName?.Trim();
                // The group name is trimmed and, when not blank, used as a prefix: a group " Slabs
                // " and a name "Square " give "Slabs: Square". With a blank group, the name is
                // used untrimmed.
                this.Name = string.IsNullOrWhiteSpace(groupName) ? engine.Model.Name : groupName + ": " + engine.Model.Name?.Trim();
                var image = engine.Model.Images.FirstOrDefault(item => item.Type == MeldaZa.CoreAssets.AppManager.Mats.Templates.Models.TemplateImageType.LeftPanel);
                // Takes the first image of type LeftPanel, decodes its Base64 data and loads it as
                // a bitmap inside Ignore.Exception, with null passed as the last argument. The
                // resulting bitmap becomes ModelImage.
                Ignore.Exception<Exception, BitmapImage>(() => WpfResourcesHelper.LoadImage(Convert.FromBase64String(image?.Data ?? string.Empty)), out BitmapImage bitmap, null);
                this.ModelImage = bitmap;
                // Sections exist only after OnViewInitialized has run. Before the view exists,
                // only the name, image and display options are set.
                if (this.View != null)
                {
                    this.Dimensions.Load(engine);
                    this.Columns.Load(engine);
                    this.Soil.Load(engine);
                    this.SoilAtBaseOfPiles.Load(engine);
                    this.PointLoads.Load(engine);
                    this.AreaLoads.Load(engine);
                    this.Piles.Load(engine);
                }
                this.InvalidateCommands();
            }
            catch (Exception ex)
            {
                // Any failure is reported through the errors handler together with the template
                // name, instead of propagating to the caller.
                this.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringCouldNotLoadTemplate0.FormatText(engine.Model.Name).Dot(), ex, this.Services.ApplicationInfo.AppInfo());
            }
        }

        #endregion

        #region Private Methods

        private void HandleTemplateParameterChanged(object sender, EventArgs e)
        {
            try
            {
                // Acts only when a template editor viewport is active and all visible sections
                // pass validation. Pending edits are not committed on this path.
                var template = this.Services.Viewports.ActiveViewport as ITemplateEditorViewport;
                if (template != null && this.CheckIsValid(commitEdition: false))
                {
                    // Runs the engine with the current parameters and converts its output into a
                    // MatsModel. That model then replaces the project's model before the viewport
                    // refreshes and redraws.
                    MatsModel model = this.Services.StorageModelConverter.Convert(this.currentEngine.Execute());

                    template.Project.SetModel(model, false);
                    template.RefreshAfterTemplateParameterChange();
                    template.Renderer.RedrawAll();
                    // Reference comparison with the dimensions section. Only a change coming from
                    // it refits the model to the view and invalidates the renderer.
                    if (sender == Dimensions)
                    {
                        template.Renderer.FitModelIfNeeded();
                        template.Renderer.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                this.Services.ErrorsHandler.HandleUnexpectedException(Strings.StringCouldNotApplyTemplate0Parameters.FormatText(this.currentEngine?.Model?.Name).Dot(), ex, this.Services.ApplicationInfo.AppInfo());
            }
        }

        private void ExecuteGoToNextLoadCommand(object parameter)
        {
            MatsModel model = this.CurrentModel;
            if (model == null)
            {
                return;
            }

            // FindIndex gives -1 when the current case is not in the list, so with any cases
            // present the command moves to the first one. At the last index nothing happens. For
            // example, with three cases and the second selected, index 1 < 2 selects the third.
            var index = model.LoadCaseDefinitions.FindIndex(item => item.Case == this.LoadCase);
            if (index < model.LoadCaseDefinitions.Count - 1)
            {
                this.LoadCase = model.LoadCaseDefinitions[index + 1].Case;
            }
        }

        private bool CanExecuteGoToNextLoadCommand(object parameter)
        {
            MatsModel model = this.CurrentModel;
            if (model == null)
            {
                return false;
            }

            // Mirrors the execute logic. It returns true when the current case is missing (index
            // -1) and at least one case exists, or when the current case is not the last. It
            // returns false for an empty list, since -1 < -1 fails.
            var index = model.LoadCaseDefinitions.FindIndex(item => item.Case == this.LoadCase);
            return index < model.LoadCaseDefinitions.Count - 1;
        }

        private void ExecuteGoToPreviousLoadCommand(object parameter)
        {
            MatsModel model = this.CurrentModel;
            if (model == null)
            {
                return;
            }

            var index = model.LoadCaseDefinitions.FindIndex(item => item.Case == this.LoadCase);
            // Index 0 and a missing case (-1) both stop here, so going back never enters the list
            // from an unknown case.
            if (index > 0)
            {
                this.LoadCase = model.LoadCaseDefinitions[index - 1].Case;
            }
        }

        private bool CanExecuteGoToPreviousLoadCommand(object parameter)
        {
            MatsModel model = this.CurrentModel;
            if (model == null)
            {
                return false;
            }

            var index = model.LoadCaseDefinitions.FindIndex(item => item.Case == this.LoadCase);
            return index > 0;
        }

        private void ResetDisplayOptions()
        {
            // The list is always cleared. It is refilled, and the filter reset to the first case,
            // only when a template editor viewport is active; a model without load cases leaves
            // the filter null.
            this.LoadCases.Clear();
            if (this.Services.Viewports.ActiveViewport is ITemplateEditorViewport viewport)
            {
                this.LoadCases.AddRange(viewport.Project.Model.LoadCaseDefinitions);
                MatsRenderOptions options = viewport.EditorContext.RenderOptions;
                options.NodesLoadCasePointLoadColorFilter = this.LoadCases.FirstOrDefault()?.Case;
            }

            // Queued on the application thread, so it runs after Load has finished its synchronous
            // work. It checks Options again because Options can be null by the time it runs.
            LayoutHelper.BeginInvokeOnApplicationThread(() =>
            {
                if (this.Options == null)
                {
                    return;
                }

                var loadCase = this.Options.NodesLoadCasePointLoadColorFilter;
                // The filter is cleared and then restored, with a notification after each step.
                // Bound controls therefore see two distinct values and read the load case again
                // even when it ends up unchanged.
                this.Options.NodesLoadCasePointLoadColorFilter = null;
                this.RaisePropertyChanged(nameof(this.LoadCase));
                this.Options.NodesLoadCasePointLoadColorFilter = loadCase;
                this.RaisePropertyChanged(nameof(this.LoadCase));

                this.RaisePropertyChanged(nameof(this.ShowGrid));
                this.RaisePropertyChanged(nameof(this.ShowDimensions));
                this.RaisePropertyChanged(nameof(this.Extrude));
                this.RaisePropertyChanged(nameof(this.LoadCase));
            });
        }

        private bool CheckIsValid(bool commitEdition)
        {
            if (commitEdition)
            {
                this.Services.MouseAndKeyboard.CommitEditionOfFocusedInputElement();
            }

            // CheckIsValid is called on every visible section, even after one has failed. Hidden
            // sections are ignored, and with no visible section the result is true.
            List<bool> valid = new List<bool>();
            foreach (ITemplateSection item in this.sections)
            {
                if (item.IsVisible)
                {
                    valid.Add(item.CheckIsValid());
                }
            }

            return valid.Any() ? valid.All(item => item) : true;
        }

        private void RenderAfterDisplaySettingsChange()
        {
            // Does nothing unless the active viewport is a template editor viewport.
            if (this.Services.Viewports.ActiveViewport is ITemplateEditorViewport viewport)
            {
                viewport.Renderer.RedrawAll();
            }
        }

        #endregion
    }
}
