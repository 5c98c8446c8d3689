/*
 * Runs the project definitions dialog that hosts twelve definition panels and shows them in a
 * four-group tree. Opening the dialog resets the load-case tracking, commits or cancels any
 * pending edit in the application and makes the definitions consistent before the base dialog
 * opens. Pressing OK is refused once when load cases were modified but either combination panel
 * was not visited afterwards. When an undoable edit ends with changes, viewports holding a
 * selection recheck it, everything is redrawn, and a definitions-changed message is queued. Model
 * changes other than undo or redo clear the remembered panel.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Storage.API;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.Core;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.ProjectData;
using System;
using System.Linq;
using MeldaZa.Products.Mats.ViewModels.Misc;
using MeldaZa.Products.Mats.Core.Services;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData
{
    internal sealed class DefinitionsMainViewModel : DialogBoxWindowViewModelBase<IDefinitionsMainWindow>, IDefinitionsMainViewModel
    {
        private readonly IDefineSoilPanelViewModel defineSoilPanel;
        private readonly IDefineColumnPanelViewModel defineColumnPanel;
        private readonly IDefineDesignParametersPanelViewModel defineDesignParametersPanel;
        private readonly IDefineConcretePanelViewModel defineConcretePanel;
        private readonly IDefineReinforcementPanelViewModel defineReinforcementPanel;
        private readonly IDefineNodalSpringPanelViewModel defineNodalSpringPanel;
        private readonly IDefineSlavedNodePanelViewModel defineSlavedNodePanel;
        private readonly IDefineSlabPanelViewModel defineSlabPanel;
        private readonly IDefineLoadCasePanelViewModel defineLoadCasePanel;
        private readonly IDefineServiceLoadCombinationPanelViewModel defineServiceLoadCombinationPanel;
        private readonly IDefineUltimateLoadCombinationPanelViewModel defineUltimateLoadCombinationPanel;
        private readonly IDefinePilePanelViewModel definePilePanel;
        private readonly ILoadCasesContext loadCasesContext;

        public DefinitionsMainViewModel(Lazy<IDefinitionsMainWindow> view, IViewModelServices services, IDefineSoilPanelViewModel defineSoilPanel, IDefineColumnPanelViewModel defineColumnPanel,
            IDefineDesignParametersPanelViewModel defineDesignParametersPanel, IDefineConcretePanelViewModel defineConcretePanel,
            IDefineReinforcementPanelViewModel defineReinforcementPanel, IDefineNodalSpringPanelViewModel defineNodalSpringPanel, IDefineSlavedNodePanelViewModel defineSlavedNodePanel,
            IDefineSlabPanelViewModel defineSlabPanel, IDefineLoadCasePanelViewModel defineLoadCasePanel, IDefineServiceLoadCombinationPanelViewModel defineServiceLoadCombinationPanel,
            IDefineUltimateLoadCombinationPanelViewModel defineUltimateLoadCombinationPanel, IDefinePilePanelViewModel definePilePanel,
            IStorageModelConverter storageModelConverter, IReportAvailabilityChecker availabilityChecker, ISolverResultsService solverResults, ILoadCasesContext loadCasesContext)
            : base(view, services, storageModelConverter, availabilityChecker, solverResults)
        {
            this.defineSoilPanel = defineSoilPanel;
            this.defineColumnPanel = defineColumnPanel;
            this.defineDesignParametersPanel = defineDesignParametersPanel;
            this.defineConcretePanel = defineConcretePanel;
            this.defineReinforcementPanel = defineReinforcementPanel;
            this.defineNodalSpringPanel = defineNodalSpringPanel;
            this.defineSlavedNodePanel = defineSlavedNodePanel;
            this.defineSlabPanel = defineSlabPanel;
            this.defineLoadCasePanel = defineLoadCasePanel;
            this.defineServiceLoadCombinationPanel = defineServiceLoadCombinationPanel;
            this.defineUltimateLoadCombinationPanel = defineUltimateLoadCombinationPanel;
            this.definePilePanel = definePilePanel;
            this.loadCasesContext = loadCasesContext;

            // Registers every injected panel with the base class. The tree built later refers to
            // these same instances.
            Panels.AddRange(new IProjectDataPanel[] { this.defineSoilPanel, this.defineColumnPanel, this.defineDesignParametersPanel, this.defineConcretePanel, this.defineReinforcementPanel, this.defineNodalSpringPanel, this.defineSlavedNodePanel,
                this.defineSlabPanel, this.defineLoadCasePanel, this.defineServiceLoadCombinationPanel, this.defineUltimateLoadCombinationPanel, this.definePilePanel });

            // Lets ordinary model edits clear the remembered panel. See ProjectModelChanged.
            Project.ModelChanged += this.ProjectModelChanged;

            this.ExportCommand = new Telerik.Windows.Controls.DelegateCommand(ExecuteExportCommand);
        }

        public Telerik.Windows.Controls.DelegateCommand ExportCommand { get; }

        public override void OpenDialog(ProjectDataType projectDataType, object definition)
        {
            // Clears flags left over from an earlier session of the dialog, so only edits and
            // visits made during this opening count toward the check on OK.
            this.loadCasesContext.Reset();

            // Pending edits elsewhere in the application are resolved first. The consistency pass
            // and the panels then work on a settled model.
            this.Services.MouseAndKeyboard.CommitOrCancelEditionInApplication();
            MatsModelHelper.EnsureDefinitionsConsistency(this.Project);

            base.OpenDialog(projectDataType, definition);
        }

        public void OpenDialog()
        {
            // Reopens the last panel used, or the concrete panel when none is remembered, for
            // example after ProjectModelChanged set it to Undefined.
            this.OpenDialog((this.LastSelectedItem != ProjectDataType.Undefined) ? this.LastSelectedItem : ProjectDataType.DefineConcrete, null);
        }

        protected override void OnViewInitialized(IDefinitionsMainWindow view)
        {
            base.OnViewInitialized(view);

            // Closing is handled by HandleViewClosing, which is subscribed once when the view is
            // initialized.
            view.Closing += this.HandleViewClosing;
        }

        protected override void OnFinishedUndoableEdition(bool hasChanges)
        {
            if (hasChanges)
            {
                // Only viewports that currently have something selected are rechecked. Their
                // selection is verified and its cached state is invalidated, because the edited
                // definitions may no longer match what was selected.
                var selectionModifiedViewports = this.Services.Viewports.Viewports.OfType<IModelEditorViewport>().Where(viewport => viewport.EditorContext.Selection.AnyObjectSelected());

                foreach (var viewport in selectionModifiedViewports)
                {
                    viewport.EditorContext.Selection.Verify();
                    viewport.EditorContext.Selection.State.Invalidate();
                }

                // Redraws every viewport and invalidates the dynamic dimensions, so none keep
                // showing geometry from before the edit.
                this.Services.Viewports.Renderer.RedrawAll();
                this.Services.Viewports.Renderer.DynamicDimensionsRenderer.Invalidate();

                // The notification is queued on the application thread rather than raised inline,
                // so listeners run after this method has finished its own refresh.
                LayoutHelper.BeginInvokeOnApplicationThread(() => this.Services.MessageBus.NotifyDefinitionsChanged());
            }
        }

        protected override void BuildTree()
        {
            // Objects (slabs, columns, piles), Properties (soil, concrete, reinforcement, design
            // parameters), Restraints (nodal springs, slaved nodes) and load cases with both
            // combination kinds. Each panel appears once. The base call comes after all nodes are
            // added.
            ProjectDataTreeItem dimensionsAndMaterialsNode = new ProjectDataTreeItem(Strings.StringObjects);
            dimensionsAndMaterialsNode.Children.Add(new ProjectDataTreeItem(Strings.StringSlabs, ProjectDataType.DefineSlabs, this.defineSlabPanel));
            dimensionsAndMaterialsNode.Children.Add(new ProjectDataTreeItem(Strings.StringColumns, ProjectDataType.DefineColumns, this.defineColumnPanel));
            dimensionsAndMaterialsNode.Children.Add(new ProjectDataTreeItem(Strings.StringPiles, ProjectDataType.DefinePiles, this.definePilePanel));

            this.Items.Add(dimensionsAndMaterialsNode);

            ProjectDataTreeItem materialsNode = new ProjectDataTreeItem(Strings.StringProperties);
            materialsNode.Children.Add(new ProjectDataTreeItem(Strings.StringSoil, ProjectDataType.DefineSoil, this.defineSoilPanel));
            materialsNode.Children.Add(new ProjectDataTreeItem(Strings.StringConcrete, ProjectDataType.DefineConcrete, this.defineConcretePanel));
            materialsNode.Children.Add(new ProjectDataTreeItem(Strings.StringReinforcement, ProjectDataType.DefineReinforcement, this.defineReinforcementPanel));
            materialsNode.Children.Add(new ProjectDataTreeItem(Strings.StringDesignParameters_CAMEL, ProjectDataType.DefineDesignParameters, this.defineDesignParametersPanel));

            this.Items.Add(materialsNode);

            ProjectDataTreeItem restraintsNode = new ProjectDataTreeItem(Strings.StringRestraints);

            restraintsNode.Children.Add(new ProjectDataTreeItem(Strings.StringNodalSprings_CAMEL, ProjectDataType.DefineNodalSprings, this.defineNodalSpringPanel));
            restraintsNode.Children.Add(new ProjectDataTreeItem(Strings.StringSlavedNodes_CAMEL, ProjectDataType.DefineSlavedNodes, this.defineSlavedNodePanel));

            this.Items.Add(restraintsNode);

            ProjectDataTreeItem loadCaseCombosNode = new ProjectDataTreeItem(Strings.StringLoadCaseCombo);
            loadCaseCombosNode.Children.Add(new ProjectDataTreeItem(Strings.StringLoadCases_CAMEL, ProjectDataType.DefineLoadCases, this.defineLoadCasePanel));
            loadCaseCombosNode.Children.Add(new ProjectDataTreeItem(Strings.StringServiceLoadComb, ProjectDataType.DefineServiceLoadCombinations, this.defineServiceLoadCombinationPanel));
            loadCaseCombosNode.Children.Add(new ProjectDataTreeItem(Strings.StringUltimateLoadComb, ProjectDataType.DefineUltimateLoadCombinations, this.defineUltimateLoadCombinationPanel));

            this.Items.Add(loadCaseCombosNode);

            base.BuildTree();
        }

        protected override void ExecuteOkCommand(object parameter)
        {
            // Example: after a load-case edit, only the service combinations panel is visited.
            // Modified is true and UltimateVisited is false, so a warning is shown and the dialog
            // stays open. Reset then clears Modified, so a second OK goes through unless load
            // cases are edited again.
            if (this.loadCasesContext.LoadCasesModified)
            {
                if (!this.loadCasesContext.UltimateLoadCombinationsVisited ||
                    !this.loadCasesContext.ServiceLoadCombinationsVisited)
                {
                    this.DialogService.Warning(this.DialogService.ActiveWindow, Strings.StringLoadCasesHasChangedVerifyLoadCombinations.Dot());

                    this.loadCasesContext.Reset();

                    return;
                }
            }

            base.ExecuteOkCommand(parameter);
        }

        private void ProjectModelChanged(object s, MeldaZa.Products.Mats.Core.Application.ModelChangedEventArgs e)
        {
            // Skipped for undo and redo, and before the tree has items. Otherwise the next
            // parameterless OpenDialog falls back to the concrete panel.
            if (!e.IsUndoRedo && this.Items.Any())
            {
                this.LastSelectedItem = ProjectDataType.Undefined;
            }
        }

        private void ExecuteExportCommand(object parameter)
        {
        }
    }
}
