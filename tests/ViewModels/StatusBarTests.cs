/*
 * Tests that the status bar's drafting toggles and the drafting settings pop-ups stay in step with
 * the project model, and that display options start correctly when no model editor is active. Each
 * test fills the shared services object with stubs from ServiceRecorder and real undo and editor
 * services, then builds the view models on top of it. The first test drives one flag through both
 * the toggle and the pop-up, then checks undo, redo and change tracking.
 */
using System;
using App.Factories;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels;
using MeldaZa.Products.Mats.ViewModels.DraftingSettings;
using MeldaZa.Products.Mats.ViewModels.Dto;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Viewports.API;
using Xunit;

namespace Program.Tests.ViewModels
{
    public partial class DefinitionPanelsTests
    {
        /// <summary>
        /// The status bar's drawing grid toggle and its pop-up write one flag of the model: the toggle
        /// shows what the pop-up wrote, and a pop-up left open keeps what the toggle wrote meanwhile.
        /// Opening and closing a pop-up without editing in it leaves the undo and redo steps and the
        /// modified flag as they were.
        /// </summary>
        [Fact]
        public void DraftingPopupAndStatusBarToggleShareTheFlag()
        {
            // Builds an empty stub for a service whose values this test never reads.
            T Stub<T>() where T : class => new ServiceRecorder<T>().Object;
            var viewports = new ServiceRecorder<IViewportsManager>();
            // Values is keyed by accessor name, so these entries answer the Viewports and Renderer
            // getters.
            viewports.Values["get_Viewports"] = Array.Empty<IViewport>();
            viewports.Values["get_Renderer"] = Stub<IViewportsRenderer>();
            var undo = new DefaultUndoManager();
            services.ProjectContext = new ProductModel.ProductModelTests().Project();
            services.UndoManager = undo;
            services.Viewports = viewports.Object;
            services.GuiController = Stub<IApplicationGuiController>();
            services.Localization = new ApplicationFacade().LocalizationFacade;
            services.SettingsManager = Stub<ISettingsManager>();
            services.UndoManagerScopeService = new UndoManagerScopeService();
            // The editor gets the same undo manager and viewports stub as services, so its steps
            // land in undo.
            services.Editor = new EditorService(undo, null, null, null, services.ApplicationInfo, services.ProjectContext, viewports.Object);
            var checker = Stub<IReportAvailabilityChecker>();
            var grid = new DraftingSettingsDrawingGridViewModel(null, services, checker);
            var objectSnap = new DraftingSettingsObjectSnapViewModel(null, services, checker);
            var dynamicInput = new DraftingSettingsDynamicInputViewModel(null, services, checker);
            var snap = new DraftingSettingsSnapViewModel(null, services, checker);
            var statusBar = new StatusBarViewModel(null, services, new DraftingSettingsCoordinatesViewModel(null, services, checker),
                objectSnap, dynamicInput, snap, grid, services.UndoManagerScopeService, checker, Stub<IEditorScopesManager>());
            var settings = services.ProjectContext.Model.DraftingSettings.DrawingGridSettings;

            // Mimics a click: the checked flag is set first, then the command applies it for the
            // drawing grid feature.
            void Toggle(bool on)
            {
                statusBar.DraftingFeatures.IsDrawingGridChecked = on;
                statusBar.DisableEnableDraftingSettingCommand.Execute(DraftingFeature.DrawingGrid);
            }

            // Toggle on, then switch the grid off from the pop-up; both the model and the toggle
            // must read false once it closes.
            Toggle(true);
            grid.IsOpened = true;
            grid.Settings.GridEnabled = false;
            grid.IsOpened = false;
            Assert.False(settings.GridEnabled);
            Assert.False(statusBar.DraftingFeatures.IsDrawingGridChecked);

            // The toggle is switched on while the pop-up is open, so closing it must not restore
            // the pop-up's earlier false value.
            grid.IsOpened = true;
            Toggle(true);
            grid.IsOpened = false;
            Assert.True(settings.GridEnabled);
            Assert.True(statusBar.DraftingFeatures.IsDrawingGridChecked);

            var tracker = new ProjectChangesTracker(undo);
            // Undoing one step leaves a redo step, and MarkNoChanges sets the baseline that
            // HasChanges is measured from.
            undo.Undo(true);
            tracker.MarkNoChanges();
            var undoSteps = undo.UndoActions.Count;
            snap.IsOpened = true;
            snap.IsOpened = false;
            objectSnap.IsOpened = true;
            objectSnap.IsOpened = false;
            grid.IsOpened = true;
            grid.IsOpened = false;
            dynamicInput.IsOpened = true;
            dynamicInput.IsOpened = false;
            // Same undo count, redo still available and no changes mean that opening and closing
            // alone recorded nothing.
            Assert.Equal(undoSteps, undo.UndoActions.Count);
            Assert.True(undo.CanRedo);
            Assert.False(tracker.HasChanges);
        }

        // Display options opened while no model editor is the active viewport start with no load
        // case chosen, and "next" steps to the first one.
        [Fact]
        public void DisplayOptionsOpenWithNoModelEditorActive()
        {
            services.UndoManager = new DefaultUndoManager();
            // The viewports stub has no values set.
            services.Viewports = new ServiceRecorder<IViewportsManager>().Object;
            var controller = new MeldaZa.Products.Mats.ViewModels.DisplayOptions.DisplayOptionsController(services, null);

            // Initialize runs before SelectedLoadCase is read.
            controller.Initialize();
            Assert.Null(controller.SelectedLoadCase);
            // Stepping to the next load case from none selected lands on index 0.
            controller.GoToNextLoadCommand.Execute(null);
            Assert.Same(services.ProjectContext.Model.LoadCaseDefinitions[0], controller.SelectedLoadCase);
        }
    }
}
