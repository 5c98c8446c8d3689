using System;
using System.Linq;
using System.Windows;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Core.Application.Misc;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Core;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Grid.Tools
{
    /// <summary>
    /// The grid scope toolbar manager.
    /// </summary>
    internal sealed class GridEditorScopeToolbarManager : ScopeToolbarManager, IGridEditorScopeToolbarManager
    {
        /// <summary>
        /// The move tool.
        /// </summary>
        private readonly IMoveGridLineTool moveGridLineTool;

        private readonly IMessageBus messageBus;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridEditorScopeToolbarManager"/> class. 
        /// </summary>
        /// <param name="services">
        /// The tool services. 
        /// </param>
        /// <param name="addGridLineTool">
        /// The add grid line tool. 
        /// </param>
        /// <param name="selectGridLineTool">
        /// The select tool. 
        /// </param>
        /// <param name="moveGridLineTool">
        /// The move grid line tool. 
        /// </param>
        /// <param name="messageBus">
        /// The message bus. 
        /// </param>
        public GridEditorScopeToolbarManager(IToolServices services, IAddGridLineTool addGridLineTool, ISelectGridLineTool selectGridLineTool, IMoveGridLineTool moveGridLineTool, IMessageBus messageBus)
            : base(services.Viewports, services.MessageBus)
        {
            if (selectGridLineTool == null)
            {
                throw new ArgumentNullException(nameof(selectGridLineTool));
            }

            this.moveGridLineTool = moveGridLineTool ?? throw new ArgumentNullException(nameof(moveGridLineTool));
            this.messageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));
            this.AddGridLineTool = addGridLineTool ?? throw new ArgumentNullException(nameof(addGridLineTool));

            // Both add wrappers wrap the same tool; only the Horizontal flag, set on activation,
            // tells them apart.
            this.AddVerticalWrapper = new ToolWrapper(addGridLineTool);
            this.MoveWrapper = new ToolWrapper(moveGridLineTool);
            this.SelectWrapper = new ToolWrapper(selectGridLineTool);
            this.AddHorizontalWrapper = new ToolWrapper(addGridLineTool);

            this.DeleteGridLineCommand = new DelegateCommand(this.MyExecuteDeleteGridLineCommand, this.MyCanExecuteDeleteGridLineCommand);

            // Selection changes recompute move and delete availability, since both need at least
            // one selected grid line.
            messageBus.GridSelectionChanged += this.MessageBus_GridSelectionChanged;
            messageBus.ToggleToolRequested += this.MessageBus_ToggleToolRequested;
        }


        /// <summary>
        /// Gets the generate wrapper. 
        /// </summary>
        public ToolWrapper GenerateWrapper { get; } = new ToolWrapper();

        /// <summary>
        /// Gets the menu wrapper. 
        /// </summary>
        public ToolWrapper MenuWrapper { get; } = new ToolWrapper();

        /// <summary>
        /// Gets the offset wrapper. 
        /// </summary>
        public ToolWrapper OffsetWrapper { get; } = new ToolWrapper();

        /// <summary>
        /// Gets the copy wrapper. 
        /// </summary>
        public ToolWrapper CopyWrapper { get; } = new ToolWrapper();

        /// <summary>
        /// Gets the mirror wrapper. 
        /// </summary>
        public ToolWrapper MirrorWrapper { get; } = new ToolWrapper();

        /// <summary>
        /// Gets the rotate wrapper. 
        /// </summary>
        public ToolWrapper RotateWrapper { get; } = new ToolWrapper();

        /// <summary>
        /// Gets the delete wrapper. 
        /// </summary>
        public ToolWrapper DeleteWrapper { get; } = new ToolWrapper();

        /// <summary>
        /// Gets the add grid line tool.
        /// </summary>
        public IAddGridLineTool AddGridLineTool { get; }

        #region implemented Interface Wrappers
        /// <summary>
        /// Gets the add vertical grid line wrapper. 
        /// </summary>
        public ToolWrapper AddVerticalWrapper { get; }

        /// <summary>
        /// Gets the add horizontal grid line wrapper. 
        /// </summary>
        public ToolWrapper AddHorizontalWrapper { get; }

        /// <summary>
        /// Gets the move wrapper. 
        /// </summary>
        public ToolWrapper MoveWrapper { get; }

        /// <summary>
        /// Gets the select wrapper. 
        /// </summary>
        public ToolWrapper SelectWrapper { get; }
        #endregion


        #region TOP RIBBON DELETE GRIDLINE COMMANDS
        /// <summary>
        /// Gets the delete command
        /// </summary>
        public DelegateCommand DeleteGridLineCommand { get; }
        #endregion


        /// <summary>
        /// This does the manager activate event for gridEditorScopeToolbarManager
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            this.ExecuteActivateToolCommand(this.SelectWrapper);
        }

        /// <summary>
        /// Deactivate commands of the gridEditorScope
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();

            // The active tool is cancelled before its wrapper is reselected so any operation in
            // progress is dropped rather than finished on a hidden scope.
            this.ActiveTool?.Tool?.Cancel();

            if (this.ActiveTool != null)
            {
                // Reselecting the active wrapper uses the toggle behaviour to switch it off.
                this.ExecuteActivateToolCommand(this.ActiveTool);
            }
        }

        /// <summary>
        /// The execute activate tool command. 
        /// </summary>
        /// <param name="parameter">
        /// The parameter. 
        /// </param>
        protected override void ExecuteActivateToolCommand(object parameter)
        {
            var wrapper = parameter as ToolWrapper;
            if (wrapper == null)
            {
                return;
            }

            // The move tool works as an on/off switch beside the active tool: selecting its
            // wrapper again turns it off, and it never goes through the base activation.
            if (wrapper == this.MoveWrapper)
            {
                wrapper.IsSelected = !wrapper.IsSelected;
                // Changing the move tool's enabled state changes how the grid is drawn, so the
                // grid and its dependents are redrawn at once.
                this.moveGridLineTool.IsEnabled = wrapper.IsSelected;
                Viewports.Renderer.RedrawGridAndDependencies();
                Viewports.Renderer.Invalidate();
                this.EditorViewport.Editor.Focus();
            }
            else if (wrapper == this.AddVerticalWrapper)
            {
                ((IAddGridLineTool)wrapper.Tool).Horizontal = false;
                base.ExecuteActivateToolCommand(parameter);
            }
            else if (wrapper == this.AddHorizontalWrapper)
            {
                ((IAddGridLineTool)wrapper.Tool).Horizontal = true;
                base.ExecuteActivateToolCommand(parameter);
            }
            else
            {
                base.ExecuteActivateToolCommand(parameter);
            }

            this.OnToolActivated(new ToolEventArgs(wrapper));

            // When the scope is active and no tool remains active, for example after a toggle
            // turned the active tool off, the select tool is activated so the editor always has a
            // tool.
            if (this.IsActive && this.ActiveTool == null)
            {
                base.ExecuteActivateToolCommand(this.SelectWrapper);
            }
        }


        #region IMessageBus
        private void MessageBus_ToggleToolRequested(object sender, RequestToggleToolEventArgs e)
        {
            // A toggle request from a tool is honoured only when its wrapper is currently
            // selected, which turns that tool off; requests from other tools or unselected
            // wrappers are ignored.
            if (e.Tool == this.moveGridLineTool && this.MoveWrapper.IsSelected)
            {
                this.ExecuteActivateToolCommand(this.MoveWrapper);
            }
            else if (e.Tool == this.AddGridLineTool && this.AddVerticalWrapper.IsSelected)
            {
                this.ExecuteActivateToolCommand(this.AddVerticalWrapper);
            }
            else if (e.Tool == this.AddGridLineTool && this.AddHorizontalWrapper.IsSelected)
            {
                this.ExecuteActivateToolCommand(this.AddHorizontalWrapper);
            }
        }
        #endregion

        #region COMMANDS

        /// <summary>
        /// Determines whether command "Delete selected Grid Line" can execute.
        /// </summary>
        /// <param name="parameter">Not needed for now</param>
        /// <returns>Always true.</returns>
        private bool MyCanExecuteDeleteGridLineCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Execute command "Delete selected Grid Line". 
        /// </summary>
        /// <param name="parameter">Not needed for now</param>
        private void MyExecuteDeleteGridLineCommand(object parameter)
        {
            // An enabled move tool in select mode is cancelled first so that no move in progress
            // acts on lines about to be removed.
            if (this.IsInSelectMode && this.MoveWrapper?.Tool is IChildMatsEditorTool toolMoveGridLine && toolMoveGridLine.IsEnabled)
            {
                toolMoveGridLine.Cancel();
            }

            var selectGridLines = this.Context.Selection.Grid.SelectedObjects.ToList();
            // With nothing selected the command ends here and leaves the move tool's state
            // unchanged.
            if (!selectGridLines.Any())
            {
                return;
            }

            // The move tool is switched off before deletion because its wrapper toggles; with no
            // selection left afterwards it would have nothing to move.
            if (moveGridLineTool.IsEnabled)
            {
                this.ExecuteActivateToolCommand(this.MoveWrapper);
            }

            MatsGridHelper.RemoveGridLines(this.Context, this.messageBus, selectGridLines);
            // Removed lines must leave the snapping cache, or later snaps could land on lines that
            // no longer exist.
            EditorViewport.EditorContext.SnappingCache.UpdateSnappingCache(this.EditorViewport.EditorContext.ProjectContext);

            this.RefreshGrid();
        }

        /// <summary>
        /// Refresh grid with new properties.
        /// </summary>
        protected override void RefreshToolStates()
        {
            // Offset, copy, mirror and rotate are shown in select mode but always disabled below,
            // because this scope gives them no commands.
            this.OffsetWrapper.IsVisible = this.IsInSelectMode;
            this.CopyWrapper.IsVisible = this.IsInSelectMode;
            this.MirrorWrapper.IsVisible = this.IsInSelectMode;
            this.RotateWrapper.IsVisible = this.IsInSelectMode;

            this.MoveWrapper.IsVisible = true;
            // Move and delete need a context and at least one selected grid line; with a null
            // context both stay disabled.
            this.MoveWrapper.IsEnabled = this.Context != null && this.Context.Selection.Grid.Any;
            this.DisableChildIfWrapperDisabled(this.MoveWrapper);

            this.DeleteWrapper.IsVisible = true;
            this.DeleteWrapper.IsEnabled = this.Context != null && this.Context.Selection.Grid.Any;

            // reset flags of unusable commands
            this.OffsetWrapper.IsEnabled = false;
            this.CopyWrapper.IsEnabled = false;
            this.MirrorWrapper.IsEnabled = false;
            this.RotateWrapper.IsEnabled = false;
        }

        /// <summary>
        /// Redraws grid.
        /// </summary>
        private void RefreshGrid()
        {
            Viewports.Renderer.RedrawGridAndDependencies();
            Viewports.Renderer.Invalidate();
        }


        /// <summary>
        /// Gets called from the messagebus.GridSelectionChanged event
        /// </summary>
        private void MessageBus_GridSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            this.RefreshToolStates();
        }
        #endregion
    }
}
