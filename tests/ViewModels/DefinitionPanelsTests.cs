using System;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Grid;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Model.Localization;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;
using MeldaZa.Products.Mats.Model.Validation.Definitions;
using Xunit;

namespace Program.Tests.ViewModels
{
    /// <summary>The project data definition panels, each driven as its window drives it: activated, then edited.</summary>
    public partial class DefinitionPanelsTests
    {
        // One project context for all panels, as in the program: the validators that the
        // definitions look up keep the context they were made with.
        private static readonly ProjectContext Project = new ProductModel.ProductModelTests().Project();

        private readonly PanelServices services;
        private readonly PanelView view = new PanelView();

        static DefinitionPanelsTests()
        {
            var container = new SimpleInjector.Container();
            container.Options.DefaultLifestyle = SimpleInjector.Lifestyle.Singleton;
            container.RegisterInstance<IProjectContext>(Project);
            // The validators the program's resolver registers (MatsDependencyResolver.Validators).
            container.Register<IColumnValidator, ColumnValidator>();
            container.Register<IDesignParametersValidator, DesignParametersValidator>();
            container.Register<ISoilValidator, SoilValidator>();
            container.Register<IConcreteValidator, ConcreteValidator>();
            container.Register<IReinforcementValidator, ReinforcementValidator>();
            container.Register<INodalSpringValidator, NodalSpringValidator>();
            container.Register<ISlavedNodeValidator, SlavedNodeValidator>();
            container.Register<ISlabValidator, SlabValidator>();
            container.Register<ILoadCaseValidator, LoadCaseValidator>();
            container.Register<ILoadCombinationValidator, LoadCombinationValidator>();
            container.Register<IPileValidator, PileValidator>();
            ValidatorProvider.Container = container;
        }

        public DefinitionPanelsTests()
        {
            var project = Project;
            project.SetModel(new ProductModel.ProductModelTests().Project().Model, false);
            services = new PanelServices
            {
                ProjectContext = project,
                MessageBus = new MessageBus(),
                DefaultDefinitions = new DefaultDefinitionsProvider(project),
                DialogService = new DialogService(null) { Enabled = false },
                ApplicationInfo = new AppInfoProvider(),
            };
        }

        private Lazy<T> View<T>() => new Lazy<T>(() => (T)(object)view);

        [Fact]
        public void ConcreteStrengthEditRecalculatesTheYoungModulus()
        {
            var panel = new DefineConcretePanelViewModel(View<MeldaZa.Products.Mats.Views.API.IDefineConcretePanelView>(), services, new MatsLimits());
            panel.OnPanelActivated();
            var concrete = panel.SelectedItem;

            // ACI in US units: E = 0.033 w^1.5 sqrt(f'c), with w in pcf and f'c in psi, given in ksi to one decimal.
            concrete.DensityAndUnitWeight = 150;
            concrete.CompressiveStrength = 4;
            Assert.Equal(0.033 * Math.Pow(150, 1.5) * Math.Sqrt(4000), concrete.YoungModulus, 1);

            // Out of the formula's range, the modulus is left as it was.
            concrete.CompressiveStrength = 100;
            Assert.Equal(0.033 * Math.Pow(150, 1.5) * Math.Sqrt(4000), concrete.YoungModulus, 1);
        }

        // The grid line table offers to renumber its labels only while they differ from the ones
        // its direction's order gives, so not right after they were renumbered in "... C, B, A".
        [Fact]
        public void GridLabelsJustRenumberedInDescendingLetterOrderAreNotOfferedForReorderingAgain()
        {
            var model = Project.Model;
            model.GridLines.Clear();
            foreach (var location in new[] { 0d, 5, 10 })
            {
                model.GridLines.Add(new GridLineModel(location, 5, true, "X") { EnableAutoValidation = false });
            }
            model.ModelInfo.HorizontalLabelOrderAndType = LabelOrderAndType.LetterDescending;
            MatsGridHelper.ReorderLabels(model, true);
            var gridView = new ServiceRecorder<IGridLinesEditorHorizontalView>();
            gridView.Values["get_DefinitionGrid"] = new BaseGridControl();
            var settings = new ServiceRecorder<ISettingsManager>();
            settings.Values["get_RuntimeSettings"] = new RuntimeSettings();
            services.SettingsManager = settings.Object;
            services.UndoManager = new DefaultUndoManager();

            var panel = new GridLinesEditorHorizontalViewModel(new Lazy<IGridLinesEditorHorizontalView>(() => gridView.Object), services, null, new MatsLimits());

            Assert.Equal(new[] { "C", "B", "A" }, model.GridLines.Select(line => line.Label));
            Assert.False(panel.ReorderLabelCommand.CanExecute(null));
        }
    }
}
