/*
 * Tests for the settings window, its units and startup default panels, the cleanup of a
 * definitions dialog whose panel fails, and list settings read from a new XML settings file. The
 * tests use ServiceRecorder stubs: Calls lists the members invoked by name, and Values both gives
 * return values and holds what the code under test attached, such as the Closing handler. The two
 * small settings and dialog classes at the end give the base classes only what those tests need.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using App.Factories;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.Framework;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Storage.File.Settings;
using MeldaZa.CoreAssets.Storage.Settings;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Diagnostics;
using MeldaZa.Products.Mats.Core;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Services;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.ViewModels;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Settings;
using MeldaZa.Products.Mats.ViewModels.Settings;
using MeldaZa.Products.Mats.Views.API;
using Xunit;

namespace Program.Tests.ViewModels
{
    /// <summary>The settings window and its units panel.</summary>
    public partial class DefinitionPanelsTests
    {
        /// <summary>
        /// On Windows each unit combo box, its list reloaded by SetDefaultUnits, writes null into its
        /// set; the set keeps its unit, and its precision is saved for all its quantities.
        /// </summary>
        [Fact]
        public void UnitsPanelKeepsTheDefaultUnitsAndSavesTheSetsPrecision()
        {
            // The view is wrapped in a Lazy so that the panel creates it only when needed; the
            // units change helper is only a recorder.
            var panel = new UnitsSettingsPanelViewModel(new Lazy<IUnitsSettingsPanelView>(() => new ServiceRecorder<IUnitsSettingsPanelView>().Object), services,
                new ApplicationFacade(), new ProjectDataEditionContext(), new ServiceRecorder<IUnitsChangeHelper>().Object);
            panel.InitializeData();
            var force = panel.Attributes.ForceAttributeSet;

            // Restoring the default units reloads the combo box lists, after which the combo box
            // writes null, as the next line does.
            panel.SetDefaultUnitsCommand.Execute(null);
            force.SelectedUnit = null;
            force.Precision = 3;
            // The panel's attributes are converted to the storage model that would be saved.
            var saved = StorageConversionHelper.Convert(panel.Attributes);

            // The force set still has its unit after the null was written, and both the unit name
            // and the precision of 3 reach the saved reaction force.
            Assert.Equal((force.SelectedUnit.UnitSymbol.Name, 3), (saved.ReactionForce.UnitName, saved.ReactionForce.Precision));
            // Concentrated loads share the force set, so they are saved with its precision too.
            Assert.Equal(3, saved.LoadsConcentratedPz.Precision);
        }

        /// <summary>The title-bar close cancels the settings once: the program's end closes the hidden window again.</summary>
        [Fact]
        public void TitleBarCloseCancelsTheSettingsOnce()
        {
            // Any interface here can be stubbed by a recorder that only logs calls.
            T Stub<T>() where T : class => new ServiceRecorder<T>().Object;
            var view = new ServiceRecorder<ISettingsWindow>();
            var mouse = new ServiceRecorder<IMouseAndKeyboardService>();
            services.MouseAndKeyboard = mouse.Object;
            services.AnalyticalModelCalculator = Stub<IAnalyticalModelCalculator>();
            services.WindowLocator = Stub<IWindowLocator>();
            var settings = new SettingsWindowViewModel(new Lazy<ISettingsWindow>(() => view.Object), services, Stub<IGeneralSettingsPanelViewModel>(),
                Stub<IGeneralGridsSettingsPanelViewModel>(), Stub<IGridSettingsPanelViewModel>(), Stub<IObjectsSettingsPanelViewModel>(), Stub<IUnitsSettingsPanelViewModel>(),
                Stub<IStartupDefaultsSettingsPanelViewModel>(), Stub<IReportsSettingsPanelViewModel>(), Stub<IStorageModelConverter>(), null, Stub<ISolverResultsService>());
            // Showing the window attaches its Closing handler to the view, where the recorder
            // keeps it under the event name.
            settings.Show(ProjectDataType.ApplicationSettingsUnits);
            var close = (CancelEventHandler)view.Values["Closing"];

            // The first close cancels the settings and cancels any edit in progress through the
            // mouse and keyboard service.
            close(view.Object, new CancelEventArgs());
            // The cancel count is taken after the first close so the second close can be checked
            // against it.
            int cancelEditions = mouse.Calls.Count(call => call == "CancelEdition");
            close(view.Object, new CancelEventArgs());

            Assert.Equal(false, settings.DialogResult);
            // The second close, as on shutdown with the window already hidden, cancels nothing
            // again.
            Assert.Equal(cancelEditions, mouse.Calls.Count(call => call == "CancelEdition"));
        }

        /// <summary>
        /// A dialog whose panel fails to load its data ends the grouped undo step it began, disposes
        /// its scopes and turns the outdated checks back on.
        /// </summary>
        [Fact]
        public void ADialogWhoseSetupFailsEndsItsUndoStepAndScopes()
        {
            // A real undo manager, so its TransactionDepth can show whether the grouped step was
            // ended.
            var undoManager = new DefaultUndoManager();
            var scope = new ServiceRecorder<IDisposable>();
            var scopes = new ServiceRecorder<IUndoManagerScopeService>();
            // The disposable returned for the detection scope lets the test check that it was
            // disposed.
            scopes.Values["BeginDisableAnalyticalChangesDetectionScope"] = scope.Object;
            var checker = new ServiceRecorder<IReportAvailabilityChecker>();
            // Disable on the availability checker also has to return a disposable for the dialog
            // to use.
            checker.Values["Disable"] = new ServiceRecorder<IDisposable>().Object;
            var calculator = new ServiceRecorder<IAnalyticalModelCalculator>();
            services.UndoManager = undoManager;
            services.UndoManagerScopeService = scopes.Object;
            services.AnalyticalModelCalculator = calculator.Object;
            services.ErrorsHandler = new ServiceRecorder<IErrorsHandlingService>().Object;
            var dialog = new FailingDialog(services, new ServiceRecorder<IStorageModelConverter>().Object, checker.Object, new ServiceRecorder<ISolverResultsService>().Object);

            // Opening the dialog runs the panel's InitializeData, which throws.
            dialog.OpenDialog(ProjectDataType.DefineConcrete);

            // Depth 0 means the grouped undo step begun for the dialog was ended despite the
            // failure.
            Assert.Equal(0, undoManager.TransactionDepth);
            Assert.Contains("Dispose", scope.Calls);
            // Two setter calls: the outdated checks are turned off, then back on.
            Assert.Equal(2, calculator.Calls.Count(call => call == "set_DisableIsOutdatedCompletely"));
        }

        /// <summary>A stored startup design code that is no longer offered is kept when the other startup settings are saved.</summary>
        [Fact]
        public void AStartupDesignCodeNoLongerOfferedIsKeptWhenTheStartupSettingsAreSaved()
        {
            var provider = new XMLSettingsProvider(Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "settings.xml"), new LocalCacheProvider());
            // The design code is stored straight through the settings manager, bypassing the
            // panel's list.
            services.SettingsManager = new SettingsManager(Logger.Instance, provider, provider) { StartupDefaultDesignCode = (DesignCodeId)9 };
            var panel = new StartupDefaultsSettingsPanelViewModel(new Lazy<IStartupDefaultsSettingsPanelView>(() => new ServiceRecorder<IStartupDefaultsSettingsPanelView>().Object), services, new ApplicationFacade());
            panel.InitializeData();
            // Only the template option is changed, so committing must leave the stored design code
            // as it was.
            panel.LoadDefaultDefinitionsFromTemplates = false;

            Assert.True(panel.CommitChanges().IsSuccessful);
            // The stored code survives the commit even though the panel does not offer it.
            Assert.Equal((DesignCodeId)9, services.SettingsManager.StartupDefaultDesignCode);
            Assert.False(services.SettingsManager.StartupDefaultLoadDefinitionsFromTemplates);
        }

        /// <summary>A list setting never stored reads as the default it is given.</summary>
        [Fact]
        public void AListSettingNeverStoredReadsAsItsDefault()
        {
            // A new, empty settings file in its own temp folder, so no list has been stored yet.
            var provider = new XMLSettingsProvider(Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "settings.xml"), new LocalCacheProvider());

            Assert.Equal(new[] { "Examples" }, new ListSettings(provider).Folders);
        }

        /// <summary>
        /// A minimal settings manager that exposes one list read by ReadUserList.
        /// </summary>
        private sealed class ListSettings : SettingsManagerBase
        {
            public ListSettings(ISettingsProvider provider) : base(MeldaZa.Products.Mats.Core.Diagnostics.Logger.Instance, provider, provider)
            {
            }

            /// <summary>
            /// Each read passes a new default list, which is returned while nothing has been
            /// stored.
            /// </summary>
            public List<string> Folders => ReadUserList(new List<string> { "Examples" });
        }

        /// <summary>A definitions dialog with one panel whose data cannot be loaded.</summary>
        private sealed class FailingDialog : DialogBoxWindowViewModelBase<ISettingsWindow>
        {
            /// <summary>
            /// The only panel is one whose InitializeData throws, so opening the dialog fails at
            /// that step.
            /// </summary>
            public FailingDialog(IViewModelServices services, IStorageModelConverter converter, IReportAvailabilityChecker checker, ISolverResultsService results)
                : base(new Lazy<ISettingsWindow>(() => new ServiceRecorder<ISettingsWindow>().Object), services, converter, checker, results)
            {
                Panels.Add(new FailingPanel());
            }
        }

        /// <summary>
        /// Every member does nothing or reports success except InitializeData, which always throws.
        /// </summary>
        private sealed class FailingPanel : IProjectDataPanel
        {
            public MeldaZa.Products.Mats.Views.API.Core.IView ViewObject => null;

            public bool CheckHasErrors() => false;

            public SettingsCommitResult CommitChanges() => new SettingsCommitResult(true);

            public void OnPanelActivated()
            {
            }

            public void OnPanelDeactivated()
            {
            }

            /// <summary>
            /// The exception is what makes the dialog's setup fail inside its undo step and scopes.
            /// </summary>
            public void InitializeData() => throw new InvalidOperationException("The panel's data cannot be read.");

            public void ResetToDefaultValues()
            {
            }
        }
    }
}
