/*
 * Drives the restraints properties editor and turns the view's commands into changes on the shared
 * IRestraintsEditorContext. It keeps three combo-box source lists of slaved node definitions,
 * split by their Slave value, and the context's spring list in step with the project model.
 * Activate fills the lists and Deactivate empties them; the model-change and edition-completed
 * handlers do nothing while inactive, but the definitions-changed handler rebuilds the lists
 * anyway. Fix and clear commands wrap their context calls in an undo action unless edition is
 * disabled, and then close the view's combo boxes.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.Rendering;
using MeldaZa.Products.Mats.Viewports.API;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Views.API.Core;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;


namespace MeldaZa.Products.Mats.Editor.Restraints
{
    internal sealed class RestraintsPropertiesEditorViewModel : PropertiesEditorViewModelBase
    {
        #region Attributes

        /// <summary>
        /// Used only by the two go-to commands, to open the spring or slaved-node definitions
        /// dialog.
        /// </summary>
        private readonly IDefinitionsMainViewModel definitionsMainViewModel;

        private string header;

        #endregion
        #region Properties

        /// <summary>
        /// Each list holds only the definitions whose Slave matches its own name. UpdateSourceItems
        /// rebuilds the lists wholesale, so their items are replaced rather than edited in place.
        /// </summary>
        public RadObservableCollection<SlavedNodeDefinitionModel> DzSourceItems { get; } = new RadObservableCollection<SlavedNodeDefinitionModel>();
        public RadObservableCollection<SlavedNodeDefinitionModel> RxSourceItems { get; } = new RadObservableCollection<SlavedNodeDefinitionModel>();
        public RadObservableCollection<SlavedNodeDefinitionModel> RySourceItems { get; } = new RadObservableCollection<SlavedNodeDefinitionModel>();

        public string Header
        {
            get => header;

            set
            {
                // Raises PropertyChanged only on a real change. The constructor writes the field
                // directly, so the initial localized text raises no notification.
                if (header == value)
                {
                    return;
                }

                header = value;
                RaisePropertyChanged(nameof(Header));
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification. When true, the clear-restraints,
        /// fix-all and fix-DZ commands also act on the selected nodes.
        /// </summary>
        public bool SelectModeEnabled { get; set; }

        public DelegateCommand ClearRestraintsCommand { get; }

        public DelegateCommand GoToSpringDefinitionsCommand { get; }

        public DelegateCommand GoToSlavedDefinitionsCommand { get; }

        public DelegateCommand FixCommand { get; }

        public DelegateCommand ClearCommand { get; }

        public DelegateCommand FixAllCommand { get; }

        public DelegateCommand FixDzAndResetRestCommand { get; }

        public IRestraintsEditorContext RestraintsEditorContext { get; }

        public IRestraintsPropertiesEditor View { get; }

        /// <summary>
        /// Computed on each read with no notification of its own, which is why Activate raises a
        /// change for it. Yields null when there is no active viewport.
        /// </summary>
        public MatsRenderOptions ViewportRenderOptions => ((IModelEditorViewport)Services.Viewports.ActiveViewport)?.EditorContext.RenderOptions;

        #endregion
        #region Constructors

        public RestraintsPropertiesEditorViewModel(
            IViewModelServices services,
            IRestraintsEditorContext restraintsEditorContext,
            IDefinitionsMainViewModel definitionsMainViewModel,
            IRestraintsPropertiesEditor view)
            : base(services, view)
        {
            View = view;
            RestraintsEditorContext = restraintsEditorContext;
            this.definitionsMainViewModel = definitionsMainViewModel;

            ClearRestraintsCommand = new DelegateCommand(MyExecuteClearRestraintsCommand, MyCanExecuteClearRestraintsCommand);
            GoToSpringDefinitionsCommand = new DelegateCommand(MyExecuteGoToSpringDefinitionsCommand, MyCanExecuteGoToSpringDefinitionsCommand);
            GoToSlavedDefinitionsCommand = new DelegateCommand(MyExecuteGoToSlavedDefinitionsCommand, MyCanExecuteGoToSlavedDefinitionsCommand);
            // The four fix and clear commands get no can-execute delegate; the three above get one
            // that returns true.
            FixCommand = new DelegateCommand(MyExecuteFixCommand);
            ClearCommand = new DelegateCommand(MyExecuteClearCommand);
            FixAllCommand = new DelegateCommand(MyExecuteFixAllCommand);
            FixDzAndResetRestCommand = new DelegateCommand(MyExecuteFixDzAndResetRestCommand);

            // Context events refresh commands and trigger redraws, while the project and
            // message-bus events keep the source lists in step with the model.
            restraintsEditorContext.PropertyChanged += RestraintsContext_PropertyChanged;
            restraintsEditorContext.EditionCompleted += RestraintsContext_EditionCompleted;
            Project.ModelChanged += Project_ModelChanged;
            Services.MessageBus.DefinitionsChanged += MessageBus_DefinitionsChanged;

            header = Strings.StringSpring;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// IsActive is set first so that the later ModelChanged and EditionCompleted events are
        /// handled. The rebuild uses restore true, so the context's Dz, Rx, Ry and spring
        /// selections are pointed at the freshly loaded definitions with the same labels.
        /// </summary>
        public void Activate()
        {
            IsActive = true;
            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();
            UpdateSourceItems(true);
            RaisePropertyChanged(nameof(ViewportRenderOptions));
        }

        /// <summary>
        /// Only the three combo lists are emptied. The context's SpringList and its Dz, Rx, Ry and
        /// spring values are left alone, so the next Activate can restore them by label.
        /// </summary>
        public void Deactivate()
        {
            IsActive = false;
            DzSourceItems.Clear();
            RxSourceItems.Clear();
            RySourceItems.Clear();
        }

        #endregion
        #region Private methods

        #region Command Handlers

        private bool MyCanExecuteClearRestraintsCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// In select mode it clears the restraints stored on the selected nodes and redraws them.
        /// Otherwise it only resets the context's values, with no redraw and no undo action in this
        /// method.
        /// </summary>
        private void MyExecuteClearRestraintsCommand(object parameter)
        {
            if (SelectModeEnabled)
            {
                RestraintsEditorContext.ClearRestraintsOnSelectedNodes();
                Services.Renderer.RedrawNodesAndAssignments();
            }
            else
            {
                RestraintsEditorContext.ResetRestraintValues();
            }
        }

        #endregion

        /// <summary>
        /// Redraws nodes before restraints, then invalidates the renderer and refreshes the
        /// commands' can-execute state.
        /// </summary>
        private void Render()
        {
            Services.Renderer.NodesRenderer.Render();
            Services.Renderer.RestraintsRenderer.Render();
            Services.Renderer.Invalidate();
            InvalidateCommands();
        }

        #region Event Handlers

        private void MessageBus_DefinitionsChanged(object sender, EventArgs e)
        {
            // This runs even while inactive, so a definitions change after Deactivate refills the
            // lists that Deactivate emptied.
            UpdateSourceItems(true);
        }

        private void Project_ModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (!IsActive)
            {
                return;
            }

            // Only undo and redo reassign the context's selections by label. For other model
            // changes the lists are rebuilt but the context values are left as they were.
            UpdateSourceItems(e.IsUndoRedo);
        }

        private void RestraintsContext_EditionCompleted(object sender, EventArgs e)
        {
            if (!IsActive)
            {
                return;
            }

            Render();
        }

        private void RestraintsContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            InvalidateCommands();
        }
        private void UpdateRestraintsForSelectedNodes()
        {
            // Does nothing when select mode is off or no node is selected. Otherwise it pushes the
            // context's current RX, RY and DZ settings onto every selected node, in that order.
            if (SelectModeEnabled && RestraintsEditorContext.NumberOfSelectedNodes > 0)
            {
                RestraintsEditorContext.ApplySingleRestraintTo(RestraintsEditorContext.SelectedNodes, RestraintType.RX);
                RestraintsEditorContext.ApplySingleRestraintTo(RestraintsEditorContext.SelectedNodes, RestraintType.RY);
                RestraintsEditorContext.ApplySingleRestraintTo(RestraintsEditorContext.SelectedNodes, RestraintType.DZ);
            }
        }
        private void MyExecuteFixAllCommand(object parameter)
        {
            // With a selection in select mode, the context change and its copy to the nodes run
            // inside one UndoAction, so one undo reverts both, and then the nodes are redrawn.
            // Otherwise only the context values change, outside any undo action and without a
            // redraw.
            if (SelectModeEnabled && RestraintsEditorContext.SelectedNodes.Any())
            {
                UndoAction.Run(UndoManager, () =>
                {
                    FixAllWithoutSelected();
                    UpdateRestraintsForSelectedNodes();
                });
                Services.Renderer.RedrawNodesAndAssignments();
            }
            else
            {
                FixAllWithoutSelected();
            }
        }
        private void MyExecuteFixDzAndResetRestCommand(object parameter)
        {
            // Follows the same split as MyExecuteFixAllCommand: one undo step plus a redraw for a
            // selection in select mode, and a plain context change otherwise.
            if (SelectModeEnabled && RestraintsEditorContext.SelectedNodes.Any())
            {
                UndoAction.Run(UndoManager, () =>
                {
                    FixDzAndReseteRestWithoutSelactedNodes();
                    UpdateRestraintsForSelectedNodes();
                });
                Services.Renderer.RedrawNodesAndAssignments();
            }
            else
            {
                FixDzAndReseteRestWithoutSelactedNodes();
            }
        }
        #endregion

        /// <summary>
        /// When restore is false, the lists are rebuilt but Dz, Rx, Ry and the selected spring keep
        /// whatever objects they held. When restore is true, each non-blank label is looked up
        /// again in the new list. For example, if Dz had the label "A" and the rebuilt DZ list
        /// holds a definition labelled "A", Dz becomes that new object; if no item matches,
        /// FirstOrDefault returns null and Dz is set to null.
        /// </summary>
        private void UpdateSourceItems(bool restore)
        {
            var slaveNodeDefinitions = Services.ProjectContext.Model.SlavedNodeDefinitions;

            // The labels are captured before the lists are cleared, because matching by label is
            // the only link between the old selections and the rebuilt items.
            var dzLabel = RestraintsEditorContext.Dz?.Label;
            var rxLabel = RestraintsEditorContext.Rx?.Label;
            var ryLabel = RestraintsEditorContext.Ry?.Label;
            var springLabel = RestraintsEditorContext.SelectedNodalSpring?.Label;

            DzSourceItems.Clear();
            RxSourceItems.Clear();
            RySourceItems.Clear();
            RestraintsEditorContext.SpringList.Clear();

            // Each definition lands in at most one list, the one matching its Slave value. The
            // spring list takes every nodal spring definition unfiltered.
            DzSourceItems.AddRange(slaveNodeDefinitions.Where(node => node.Slave == DegreeOfFreedom.DZ));
            RxSourceItems.AddRange(slaveNodeDefinitions.Where(node => node.Slave == DegreeOfFreedom.RX));
            RySourceItems.AddRange(slaveNodeDefinitions.Where(node => node.Slave == DegreeOfFreedom.RY));
            RestraintsEditorContext.SpringList.AddRange(Services.ProjectContext.Model.NodalSpringDefinitions);

            if (restore)
            {
                // A null value or a blank label skips the lookup, so that context value is left
                // unchanged.
                if (!string.IsNullOrWhiteSpace(dzLabel))
                {
                    RestraintsEditorContext.Dz = DzSourceItems.FirstOrDefault(item => item.Label == dzLabel);
                }

                if (!string.IsNullOrWhiteSpace(rxLabel))
                {
                    RestraintsEditorContext.Rx = RxSourceItems.FirstOrDefault(item => item.Label == rxLabel);
                }

                if (!string.IsNullOrWhiteSpace(ryLabel))
                {
                    RestraintsEditorContext.Ry = RySourceItems.FirstOrDefault(item => item.Label == ryLabel);
                }

                if (!string.IsNullOrWhiteSpace(springLabel))
                {
                    RestraintsEditorContext.SelectedNodalSpring = RestraintsEditorContext.SpringList.FirstOrDefault(item => item.Label == springLabel);
                }
            }
        }

        /// <summary>
        /// Called after each fix or clear command, so that an open drop-down does not stay visible
        /// over the changed value.
        /// </summary>
        private void CloseComboBoxes()
        {
            View.CollapseDzComboBox();
            View.CollapseRxComboBox();
            View.CollapseRyComboBox();
        }

        private void MyExecuteClearCommand(object parameter)
        {
            // The parameter must be a boxed RestraintType; any other value, including null, makes
            // this cast throw.
            var type = (RestraintType)parameter;

            // When edition is disabled the change is applied directly and leaves no undo record;
            // otherwise it is recorded as one undoable step.
            if (RestraintsEditorContext.IsEditionDisabled)
            {
                // The slaved node is cleared before the fixed flag is set, so that the restraint
                // ends up neither slaved nor fixed.
                RestraintsEditorContext.ClearSlavedNode(type);
                RestraintsEditorContext.SetFixedStatus(type, false);
            }
            else
            {
                UndoAction.Run(
                    UndoManager,
                    () =>
                    {
                        RestraintsEditorContext.ClearSlavedNode(type);
                        RestraintsEditorContext.SetFixedStatus(type, false);
                    });
            }

            CloseComboBoxes();
        }

        private bool MyCanExecuteGoToSpringDefinitionsCommand(object parameter)
        {
            return true;
        }

        private void MyExecuteGoToSpringDefinitionsCommand(object parameter)
        {
            // The selected spring may be null; it is passed to the dialog unchanged.
            var spring = RestraintsEditorContext.SelectedNodalSpring;
            definitionsMainViewModel.OpenDialog(ProjectDataType.DefineNodalSprings, spring);
        }

        private bool MyCanExecuteGoToSlavedDefinitionsCommand(object parameter)
        {
            return true;
        }

        private void MyExecuteGoToSlavedDefinitionsCommand(object parameter)
        {
            // Unlike the fix and clear commands, this one takes a DegreeOfFreedom parameter. Any
            // value other than RX, RY or DZ does nothing.
            switch ((DegreeOfFreedom)parameter)
            {
                case DegreeOfFreedom.RX:
                    definitionsMainViewModel.OpenDialog(ProjectDataType.DefineSlavedNodes, RestraintsEditorContext.Rx);
                    break;
                case DegreeOfFreedom.RY:
                    definitionsMainViewModel.OpenDialog(ProjectDataType.DefineSlavedNodes, RestraintsEditorContext.Ry);
                    break;
                case DegreeOfFreedom.DZ:
                    definitionsMainViewModel.OpenDialog(ProjectDataType.DefineSlavedNodes, RestraintsEditorContext.Dz);
                    break;
                default:
                    break;
            }
        }

        private void MyExecuteFixCommand(object parameter)
        {
            // Mirrors MyExecuteClearCommand, except that the fixed flag is set to true. Clearing
            // the slaved node first leaves the restraint fixed rather than slaved.
            var type = (RestraintType)parameter;

            if (RestraintsEditorContext.IsEditionDisabled)
            {
                RestraintsEditorContext.ClearSlavedNode(type);
                RestraintsEditorContext.SetFixedStatus(type, true);
            }
            else
            {
                UndoAction.Run(
                    UndoManager,
                    () =>
                    {
                        RestraintsEditorContext.ClearSlavedNode(type);
                        RestraintsEditorContext.SetFixedStatus(type, true);
                    });
            }

            CloseComboBoxes();
        }
        /// <summary>
        /// Fixes RY, RX and DZ in turn, clearing each one's slaved node first. It records no undo
        /// step itself; MyExecuteFixAllCommand wraps it only in select mode.
        /// </summary>
        private void FixAllWithoutSelected()
        {
            RestraintsEditorContext.ClearSlavedNode(RestraintType.RY);
            RestraintsEditorContext.SetFixedStatus(RestraintType.RY, true);

            RestraintsEditorContext.ClearSlavedNode(RestraintType.RX);
            RestraintsEditorContext.SetFixedStatus(RestraintType.RX, true);

            RestraintsEditorContext.ClearSlavedNode(RestraintType.DZ);
            RestraintsEditorContext.SetFixedStatus(RestraintType.DZ, true);
        }

        /// <summary>
        /// Clears all three slaved nodes, fixes DZ and unfixes RX and RY. Like
        /// FixAllWithoutSelected, it leaves any undo wrapping to its caller.
        /// </summary>
        private void FixDzAndReseteRestWithoutSelactedNodes()
        {
            RestraintsEditorContext.ClearSlavedNode(RestraintType.RY);

            RestraintsEditorContext.ClearSlavedNode(RestraintType.RX);

            RestraintsEditorContext.ClearSlavedNode(RestraintType.DZ);
            RestraintsEditorContext.SetFixedStatus(RestraintType.DZ, true);

            RestraintsEditorContext.SetFixedStatus(RestraintType.RX, false);
            RestraintsEditorContext.SetFixedStatus(RestraintType.RY, false);
        }
        #endregion
    }
}
