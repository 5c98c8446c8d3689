/*
 * View model behind the node properties panel. It shows the selected node's id and X/Y position,
 * and it turns position edits into a move of the whole node selection. Selection changes and model
 * changes both re-read the selection from the active editor's context, while node-moved messages
 * only refresh the position fields. An edit passes through the position setters and their range
 * check into HandleColumnPositionChange, which moves the nodes inside Services.Editor.Edit and
 * then refreshes selection, snapping and rendering. Point-load and restraints sub-editors are
 * created here and are switched on and off together.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Loads;
using MeldaZa.Products.Mats.Editor.Restraints;
using MeldaZa.Products.Mats.Editor.Select.Tools;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Model.Entities.Others;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using MeldaZa.Products.Mats.Viewports;
using MeldaZa.Products.Mats.Viewports.API;
using System;
using System.Linq;

namespace MeldaZa.Products.Mats.Editor.Nodes
{
    internal sealed class NodesPropertiesEditorViewModel : PropertiesEditorViewModelBase
    {
        private readonly IPointLoadEditorContext pointLoadEditorContext;
        private readonly IRestraintsEditorContext restraintsEditorContext;
        private readonly IContextsSelectStateInvalidator contextsSelectStateInvalidator;
        /// <summary>
        /// While true, writes to the position properties only store the value, with no range check
        /// and no node move. It is raised around every programmatic refresh so that displaying a
        /// position never moves a node.
        /// </summary>
        private bool updateNodePositionSilently;
        private bool positionExpanderVisibility;
        private double singleSelectedNodeXPosition;
        private double singleSelectedNodeYPosition;
        private bool areAnyNodesSelected;
        private string selectedNodeId;

        public NodesPropertiesEditorViewModel(IViewModelServices services, IPointLoadEditorContext pointLoadEditorContext, IRestraintsEditorContext restraintsEditorContext, IDefinitionsMainViewModel definitionsMainViewModel, IRestraintsPropertiesEditor restraintsPropertiesEditor, IContextsSelectStateInvalidator contextsSelectStateInvalidator) : base(services)
        {
            this.pointLoadEditorContext = pointLoadEditorContext;
            this.restraintsEditorContext = restraintsEditorContext;
            this.contextsSelectStateInvalidator = contextsSelectStateInvalidator;
            // Selection and model changes both lead to HandleNodesSelectionChanged; a moved node
            // only refreshes the position fields.
            Services.MessageBus.EditorNodesSelectionChanged += MessageBusEditorNodesSelectionChanged;
            Services.MessageBus.EditorNodeMoved += MessageBusEditorNodeMoved;
            Services.Viewports.ActiveViewportChanged += ViewportsActiveViewportChanged;
            Services.ProjectContext.ModelChanged += ProjectContextModelChanged;
            PointLoadPropertiesEditor = new PointLoadPropertiesEditorViewModel(Services, pointLoadEditorContext);
            RestraintsPropertiesEditor = new RestraintsPropertiesEditorViewModel(Services, restraintsEditorContext, definitionsMainViewModel, restraintsPropertiesEditor)
            {
                Header = Strings.StringSpring
            };
        }

        public bool AreAnyNodesSelected
        {
            get => areAnyNodesSelected;
            set => SetProperty(ref areAnyNodesSelected, value);
        }

        public string SelectedNodeId
        {
            get => selectedNodeId;
            set
            {
                if (selectedNodeId != value)
                {
                    selectedNodeId = value;
                    RaisePropertyChanged(nameof(SelectedNodeId));
                }
            }
        }

        public bool PositionExpanderVisibility
        {
            get => positionExpanderVisibility;
            set => SetProperty(ref positionExpanderVisibility, value);
        }

        public IEditorContext EditorContext
        {
            // The getter always reads the active editor, so the setter ignores its value and only
            // raises the change notification that makes bindings re-read it.
            get => Services.Viewports.ActiveEditor?.EditorContext;
            set => RaisePropertyChanged(nameof(EditorContext));
        }

        public double SingleSelectedNodeXPosition
        {
            get => singleSelectedNodeXPosition;
            set
            {
                // User input, meaning nodes are selected and the write is not silent, is rejected
                // outside ±1,000,000. The error is recorded and the stored value stays. With no
                // selection the check is skipped.
                if (AreAnyNodesSelected && !updateNodePositionSilently && !ValidateValue(nameof(SingleSelectedNodeXPosition), value))
                {
                    return;
                }

                // A move needs an actual change, a non-silent write and IsValid. The target point
                // pairs the new X with the current Y.
                if (SetProperty(ref singleSelectedNodeXPosition, value) && !updateNodePositionSilently && IsValid)
                {
                    HandleColumnPositionChange(new Point(SingleSelectedNodeXPosition, SingleSelectedNodeYPosition));
                }
            }
        }

        public double SingleSelectedNodeYPosition
        {
            get => singleSelectedNodeYPosition;
            set
            {
                // Same range rule as for X.
                if (AreAnyNodesSelected && !updateNodePositionSilently && !ValidateValue(nameof(SingleSelectedNodeYPosition), value))
                {
                    return;
                }

                if (SetProperty(ref singleSelectedNodeYPosition, value) && !updateNodePositionSilently && IsValid)
                {
                    HandleColumnPositionChange(new Point(SingleSelectedNodeXPosition, SingleSelectedNodeYPosition));
                }
            }
        }

        public PointLoadPropertiesEditorViewModel PointLoadPropertiesEditor { get; }

        public RestraintsPropertiesEditorViewModel RestraintsPropertiesEditor { get; }

        public void Activate()
        {
            // Select mode is turned on for both sub-view models and both editor contexts before
            // the sub-editors are activated.
            PointLoadPropertiesEditor.SelectModeEnabled = true;
            RestraintsPropertiesEditor.SelectModeEnabled = true;
            restraintsEditorContext.SetSelectionMode(true);
            pointLoadEditorContext.SetSelectionMode(true);
            Services.GuiController.StatusBar.RefreshLastCurrentCoordinate();
            PointLoadPropertiesEditor.Activate();
            RestraintsPropertiesEditor.Activate();
        }

        public void Deactivate()
        {
            // Select mode goes off before the sub-editors are deactivated.
            PointLoadPropertiesEditor.SelectModeEnabled = false;
            RestraintsPropertiesEditor.SelectModeEnabled = false;
            pointLoadEditorContext.SetSelectionMode(false);
            restraintsEditorContext.SetSelectionMode(false);
            PointLoadPropertiesEditor.Deactivate();
            RestraintsPropertiesEditor.Deactivate();
        }

        private void ProjectContextModelChanged(object sender, MeldaZa.Products.Mats.Core.Application.ModelChangedEventArgs e)
        {
            HandleNodesSelectionChanged();
        }

        private void MessageBusEditorNodesSelectionChanged(object sender, EventArgs e)
        {
            HandleNodesSelectionChanged();
        }

        private void ResetPositionData()
        {
            // Both coordinates are zeroed silently, so the reset neither validates nor moves a
            // node.
            updateNodePositionSilently = true;
            double x = 0.0;
            double y = 0.0f;
            SingleSelectedNodeYPosition = x;
            SingleSelectedNodeXPosition = y;
            updateNodePositionSilently = false;
        }

        private void ViewportsActiveViewportChanged(object sender, Viewports.ActiveViewportChangedEventArgs e)
        {
            EditorContext = (e.NewViewport as IModelEditorViewport)?.EditorContext;
        }

        private void MessageBusEditorNodeMoved(object sender, EventArgs e)
        {
            RefreshPositionData();
        }

        private void HandleNodesSelectionChanged()
        {
            // Reads the selection through EditorContext; without an active editor there is
            // nothing to show.
            if (EditorContext == null)
            {
                return;
            }

            var nodes = EditorContext.Selection.Nodes.SelectedObjects;
            AreAnyNodesSelected = nodes.Any();
            // Fields are zeroed on every selection change. With no selection the expander shows
            // with StringHyphenNoneHyphen as id. One node shows the expander and that node's data.
            // Several nodes hide it, and RefreshPositionData then sets StringHyphenVarHyphen.
            ResetPositionData();
            if (nodes.Count == 0)
            {
                PositionExpanderVisibility = true;
                SelectedNodeId = Strings.StringHyphenNoneHyphen;
                return;
            }

            PositionExpanderVisibility = nodes.Count == 1;
            RefreshPositionData();
        }

        private void HandleColumnPositionChange(Point endPoint)
        {
            var affectedSelectionItems = new System.Collections.Generic.List<NodeModel>();
            var nodes = EditorContext.Selection.Nodes.SelectedObjects.ToList();
            if (!nodes.Any())
            {
                return;
            }

            System.Collections.Generic.IDictionary<NodeModel, NodeModel> map = null;
            // The follow-up steps run only when Edit returns true.
            if (Services.Editor.Edit(() =>
            {
                // The offset runs from the first selected node to the requested point. For a first
                // node at (2, 3) and a new X of 5, v = (3, 0), which is handed to MoveNodes as a
                // point.
                Vector v = endPoint - nodes[0].Location;
                map = MoveObjectsHelper.MoveNodes(EditorContext, nodes, v.ToPoint());
                return true;
            }))
            {
                // If any node came back as a different object, the select state is invalidated and
                // node, column and pile selection messages are sent.
                if (map.Any(item => item.Key != item.Value))
                {
                    contextsSelectStateInvalidator.Invalidate(EditorContext, false);
                    Services.MessageBus.NotifyEditorNodesSelectionChanged();
                    Services.MessageBus.NotifyEditorColumnsSelectionChanged();
                    Services.MessageBus.NotifyEditorPilesSelectionChanged();
                }

                if (affectedSelectionItems.Count > 0)
                {
                    EditorContext.Selection.Nodes.UpdateSelections(affectedSelectionItems);
                }

                // After the move, the snapping cache is rebuilt from the project, nodes and
                // assignments are redrawn, and the model's post-change action runs.
                EditorContext.SnappingCache.UpdateSnappingCache(Project);
                Services.Viewports.Renderer.RedrawNodesAndAssignments();
                MatsModelHelper.PostModelChangeAction(Project.Model, Services.Renderer);
            }
        }

        private void RefreshPositionData()
        {
            var nodes = EditorContext.Selection.Nodes.SelectedObjects;
            // Only a single selection fills the fields and the id. The writes are silent so that
            // showing the node does not move it.
            if (nodes.Count == 1)
            {
                updateNodePositionSilently = true;
                SingleSelectedNodeXPosition = nodes.First().Location.X;
                SingleSelectedNodeYPosition = nodes.First().Location.Y;
                SelectedNodeId = nodes.First().DisplayId;
                updateNodePositionSilently = false;
                return;
            }

            SelectedNodeId = nodes.Count <= 0 ? Strings.StringHyphenNoneHyphen : Strings.StringHyphenVarHyphen;
        }

        private bool ValidateValue(string propertyName, double value)
        {
            // The old error is cleared first, so a valid entry removes an earlier message. Bounds
            // are inclusive: 1000000 passes and 1000000.5 fails.
            RemoveError(propertyName);
            if (value <= 1000000.0 && value >= -1000000.0)
            {
                return true;
            }

            AddError(propertyName, Strings.StringValueShallBeBetweenAAndB.FormatText(-1000000, 1000000));
            return false;
        }
    }
}
