/*
 * Backs the display-options popup: keeps nine DisplayOption items in step with the active editor's
 * render options and writes user changes back to them. On open, SetUp reads each flag by
 * reflection, enables child options only under a checked parent, and then applies the scope's
 * forced and disabled lists, with disableEventHandlers suppressing write-back the whole time.
 * After that, each IsChecked change goes through OptionPropertyChanged. That handler sets the
 * matching render option, rechecks the selection, redraws the viewport and refreshes the
 * children's enabled state. Opening initialises the controller, and closing cleans it up and
 * returns focus to the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.Products.Mats.Editor.Core.UI;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.ViewModels.DisplayOptions
{
    internal sealed class DisplayOptionsViewModel :
        MatsPopupPanelViewModelBase<IDisplayOptionsView>, IDisplayOptionsViewModel
    {
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        private readonly ScopeType scopeType;
        /// <summary>
        /// True while SetUp changes options from code, so OptionPropertyChanged ignores those
        /// changes instead of writing them back to the render options.
        /// </summary>
        private bool disableEventHandlers;

        public DisplayOptionsViewModel(
            Lazy<IDisplayOptionsView> view,
            IViewModelServices services,
            IContextsSelectStateInvalidator contextsSelectStateInvalidator,
            Editor.API.IPointLoadEditorContext pointLoadContext,
            ScopeType scopeType)
            : base(view, services, CoreAssets.Localizer.Strings.StringDisplayOptions)
        {
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            this.scopeType = scopeType;
            ScopeType = scopeType;

            // Created once per view model; it is initialised on every open and cleaned up on every
            // close.
            Controller = new DisplayOptionsController(services, pointLoadContext, false);

            // initialize display options...
            GridOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowGrid));

            SlabsOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowSlabs));

            ColumnsOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowColumns));

            NodesOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowNodes));
            PilesOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowPiles));
            FixedSlavedOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowSlavedAndFixed));
            SpringOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowSprings));
            PointLoadsOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowPointLoads));

            AreaLoadsOption = new DisplayOption(nameof(Rendering.MatsRenderOptions.ShowAreaLoads));

            // AllOptions holds nine items; ShowContours has no DisplayOption here, so neither
            // SetUp nor OptionPropertyChanged touches it.
            AllOptions = new List<DisplayOption>();
            AllOptions.AddRange(new[]
            {
                GridOption,
                SlabsOption,
                ColumnsOption,
                NodesOption,
                PilesOption,
                FixedSlavedOption,
                SpringOption,
                PointLoadsOption,
                AreaLoadsOption
            });
            // One handler serves all items and tells them apart by sender and by the changed
            // property name.
            AllOptions.ForEach(item => item.PropertyChanged += OptionPropertyChanged);

            // These links only drive enabling: unchecking Nodes disables FixedSlaved, Spring and
            // PointLoads in the panel, but leaves their own checked state and render flags as they
            // were.
            NodesOption.ChildOptions.AddRange(new[] {FixedSlavedOption, SpringOption, PointLoadsOption});
            SlabsOption.ChildOptions.AddRange(new[] {AreaLoadsOption});

            ShowExtrudeCommand =
                new DelegateCommand(ExecuteShowExtrudeCommand, CanExecuteShowExtrudeCommand);
        }

        public ScopeType ScopeType { get; }

        public DisplayOptionsController Controller { get; }

        public DisplayOption GridOption { get; }
        public DisplayOption SlabsOption { get; }
        public DisplayOption ColumnsOption { get; }
        public DisplayOption NodesOption { get; }
        public DisplayOption PilesOption { get; }
        public DisplayOption FixedSlavedOption { get; }
        public DisplayOption SpringOption { get; }
        public DisplayOption PointLoadsOption { get; }
        public DisplayOption AreaLoadsOption { get; }

        public List<DisplayOption> AllOptions { get; }

        public DelegateCommand ShowExtrudeCommand { get; }

        protected override void OnClose()
        {
            base.OnClose();
            Controller.Cleanup();
            FocusActiveEditor();
        }

        protected override void OnOpen()
        {
            // SetUp runs before base.OnOpen, so the options already reflect the active viewport
            // when the base opening logic runs.
            SetUp();
            base.OnOpen();
        }

        private void SetUp()
        {
            Controller.Initialize();
            disableEventHandlers = true;
            // Without a model editor viewport the options keep whatever state they had; the flag
            // is still cleared below.
            if (Services.Viewports.ActiveViewport is IModelEditorViewport activeViewport)
            {
                var renderOptions = activeViewport.EditorContext.RenderOptions;

                AllOptions.ForEach(option =>
                {
                    option.IsEnabled = true;
                    // The cast assumes every RenderOptionProperty names a bool property of the
                    // render options.
                    option.IsChecked =
                        (bool) ReflectionHelper.GetPropertyValue(renderOptions, option.RenderOptionProperty);
                });
                // Runs after all IsChecked values are read, so each child follows its parent's
                // final value; a child that is checked in the render options stays checked even
                // when disabled.
                AllOptions.ForEach(option =>
                    option.ChildOptions.ForEach(childOption => childOption.IsEnabled = option.IsChecked));

                var forcedOptions = ForcedDisplayOptions.GetForcedDisplayOptionsForScope(scopeType);
                // Forced options are shown checked and locked; since handlers are off, this does
                // not write to the render options.
                CheckAndLockForcedOptions(AllOptions, forcedOptions);
                var disabledOptions = ForcedDisplayOptions.GetDisabledOptionsForScope(scopeType);
                // Disabled options are applied last, so an option listed in both tables for a
                // scope would end up unchecked and locked; scopes missing from a table give an
                // empty list and change nothing.
                CheckLockDisabledOptions(AllOptions, disabledOptions);
            }

            disableEventHandlers = false;
        }

        private void OptionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (disableEventHandlers)
            {
                return;
            }

            // Any other property name is ignored, so enabling or disabling an item never writes
            // render options.
            if (e.PropertyName == nameof(DisplayOption.IsChecked))
            {
                if (Services.Viewports.ActiveViewport is IModelEditorViewport activeViewport)
                {
                    var option = (DisplayOption) sender;
                    var renderOptions = activeViewport.EditorContext.RenderOptions;
                    // The render option is set before the selection and redraw steps below run.
                    ReflectionHelper.SetPropertyValue(renderOptions, option.RenderOptionProperty,
                        option.IsChecked);

                    // Selection is rechecked and its state invalidated, both locally and across
                    // editor contexts, before the viewport redraws.
                    activeViewport.EditorContext.Selection.Verify();

                    activeViewport.EditorContext.Selection.State.Invalidate();
                    contextsSelectStateInvalidator.Invalidate(
                        activeViewport.EditorContext, true);

                    activeViewport.Renderer.RedrawAll(true, true);
                    activeViewport.Renderer.DynamicDimensionsRenderer.Invalidate();

                    // Children disabled for the scope stay disabled whatever the parent does, and
                    // forced options are not consulted; in Execute, checking Nodes re-enables none
                    // of its three children.
                    var disabledOptions = ForcedDisplayOptions.GetDisabledOptionsForScope(scopeType);
                    option.ChildOptions.ForEach(childOption =>
                    {
                        var forced =
                            DisplayOptionsHelper.IsDisplayOptionForced(childOption, disabledOptions);

                        childOption.IsEnabled = forced == false && option.IsChecked;
                    });
                }
            }
        }

        /// <summary>
        /// The Where clause already keeps only matching options, so forced is always true inside,
        /// and each match ends unchecked and disabled in the panel while its render flag is left
        /// unchanged.
        /// </summary>
        private void CheckLockDisabledOptions(List<DisplayOption> displayOptions,
            List<ForcedOption> forcedOptions)
        {
            displayOptions
                .Where((displayOption) =>
                    DisplayOptionsHelper.IsDisplayOptionForced(displayOption, forcedOptions))
                .ToList().ForEach((displayOption) =>
                {
                    var forced =
                        DisplayOptionsHelper.IsDisplayOptionForced(displayOption, forcedOptions);
                    displayOption.IsEnabled = !forced;
                    if (!displayOption.IsEnabled)
                    {
                        displayOption.IsChecked = false;
                    }
                });
        }

        /// <summary>
        /// Uses the same filtering, so each matched option ends up checked and disabled in the
        /// panel.
        /// </summary>
        private void CheckAndLockForcedOptions(List<DisplayOption> displayOptions,
            List<ForcedOption> forcedOptions)
        {
            displayOptions
                .Where((displayOption) =>
                    DisplayOptionsHelper.IsDisplayOptionForced(displayOption, forcedOptions))
                .ToList().ForEach((displayOption) =>
                {
                    var forced =
                        DisplayOptionsHelper.IsDisplayOptionForced(displayOption, forcedOptions);
                    displayOption.IsEnabled = !forced;
                    displayOption.IsChecked = forced;
                });
        }

        private bool CanExecuteShowExtrudeCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Marks extrude as previously enabled on the active editor's render options and activates
        /// the ModelDisplay scope; does nothing when there is no active editor.
        /// </summary>
        private void ExecuteShowExtrudeCommand(object parameter)
        {
            var editorContext = Services.Viewports?.ActiveEditor?.EditorContext;
            if (editorContext != null)
            {
                editorContext.RenderOptions.WasExtrudePreviouslyEnabled = true;
                Services.MessageBus.ActiveteScope(ScopeType.ModelDisplay);
            }
        }

        /// <summary>
        /// Explicit interface member that forwards to the inherited IsValid.
        /// </summary>
        bool IPopupPanel<IDisplayOptionsView>.IsValid => IsValid;
    }
}
