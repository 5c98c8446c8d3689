using System;
using System.Linq;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.API.Tools;
using MeldaZa.Products.Mats.Editor.Grid.Tools;
using MeldaZa.Products.Mats.Viewports.API;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Core
{
    /// <summary>
    /// Base of a scope's toolbar: keeps the active tool wrapper of the active editor viewport,
    /// switching tools on and off as their buttons are pressed.
    /// </summary>
    internal abstract class ScopeToolbarManager : NotifyPropertyChangedObjectBase
    {
        private ToolWrapper activeTool;

        protected ScopeToolbarManager(IViewportsManager viewports, IMessageBus messageBus)
        {
            this.Viewports = viewports ?? throw new ArgumentNullException(nameof(viewports));
            this.MessageBus = messageBus ?? throw new ArgumentNullException(nameof(messageBus));

            this.ActivateToolCommand = new DelegateCommand(this.ExecuteActivateToolCommand);
        }

        public event EventHandler<ToolEventArgs> ToolActivated;

        public DelegateCommand ActivateToolCommand { get; }

        public bool IsActive { get; private set; }

        public ToolWrapper ActiveTool
        {
            get => this.activeTool;
            private set
            {
                if (this.activeTool != value)
                {
                    this.activeTool = value;
                    this.RaisePropertyChanged(nameof(this.ActiveTool));
                }
            }
        }

        /// <summary>
        /// The active tool is a selection tool (the grid lines or the objects selection).
        /// </summary>
        public bool IsInSelectMode => this.ActiveTool?.Tool is ISelectGridLineTool || this.ActiveTool?.Tool is ISelectObjectsTool;

        protected IViewportsManager Viewports { get; }

        protected IMessageBus MessageBus { get; }

        protected IModelEditorViewport EditorViewport => this.Viewports.ActiveViewport as IModelEditorViewport;

        protected IEditorContext Context => this.EditorViewport?.EditorContext;

        public virtual void Activate()
        {
            this.IsActive = true;
            this.RefreshToolStates();
        }

        public virtual void Deactivate()
        {
            // The active tool is switched off with the scope (even one its button cannot switch off),
            // and an inactive scope takes up no default tool in its place.
            this.IsActive = false;
            if (this.ActiveTool != null)
            {
                this.ExecuteActivateToolCommand(this.ActiveTool);
            }
        }

        /// <summary>
        /// Makes the wrapper's tool the active one (it stays on if it already is).
        /// </summary>
        public void ActivateTool(ToolWrapper wrapper)
        {
            if (wrapper != null && wrapper != this.ActiveTool)
            {
                this.ExecuteActivateToolCommand(wrapper);
            }
        }

        /// <summary>
        /// Cancels what the active tool is doing; the tool stays active.
        /// </summary>
        public void CancelTool() => this.ActiveTool?.Tool?.Cancel();

        /// <summary>
        /// Activates the wrapper's tool; pressing the active wrapper again switches it off.
        /// </summary>
        protected virtual void ExecuteActivateToolCommand(object parameter) => this.ActivateWrapper(parameter);

        /// <summary>
        /// Activation in a toolbar whose child tools work inside a parent tool (the select tool):
        /// a child's button switches the child on or off while the parent stays the active tool,
        /// and only one child is on at a time; other buttons activate as usual.
        /// </summary>
        protected void ExecuteActivateToolWithChildren(ToolWrapper tool, ToolWrapper[] nonDeactivateChildrenTools, ToolWrapper[] childrenTools, ToolWrapper parentTool)
        {
            if (!childrenTools.Contains(tool))
            {
                this.ActivateWrapper(tool);
                if (this.ActiveTool != parentTool)
                {
                    SwitchChildren(childrenTools, null);
                }

                return;
            }

            if (this.ActiveTool != parentTool)
            {
                this.ActivateWrapper(parentTool);
            }

            var enable = !tool.IsSelected || nonDeactivateChildrenTools.Contains(tool);
            SwitchChildren(childrenTools, enable ? tool : null);
            this.OnToolActivated(new ToolEventArgs(tool));
        }

        protected virtual void RefreshToolStates()
        {
        }

        /// <summary>
        /// A disabled button cannot keep its tool running.
        /// </summary>
        protected void DisableChildIfWrapperDisabled(ToolWrapper wrapper)
        {
            if (wrapper != null && !wrapper.IsEnabled && wrapper == this.ActiveTool)
            {
                this.ExecuteActivateToolCommand(wrapper);
            }
        }

        protected void OnToolActivated(ToolEventArgs args) => this.ToolActivated?.Invoke(this, args);

        /// <summary>
        /// Activates the wrapper's tool; pressing the active wrapper again switches it off.
        /// </summary>
        private void ActivateWrapper(object parameter)
        {
            if (!(parameter is ToolWrapper wrapper))
            {
                return;
            }

            var previous = this.ActiveTool;
            if (previous == wrapper && !wrapper.CanDeactivateFromUI && this.IsActive)
            {
                return;
            }

            if (previous != null)
            {
                previous.IsSelected = false;
                previous.Tool?.OnDeactivated();
                this.ActiveTool = null;
                this.SetEditorTool(null);
            }

            if (previous != wrapper && wrapper.IsEnabled)
            {
                wrapper.IsSelected = true;
                this.ActiveTool = wrapper;
                this.SetEditorTool(wrapper.Tool);
                wrapper.Tool?.OnActivated();
            }

            this.OnToolActivated(new ToolEventArgs(wrapper));
        }

        private static void SwitchChildren(ToolWrapper[] childrenTools, ToolWrapper enabled)
        {
            foreach (var child in childrenTools)
            {
                var on = child == enabled;
                child.IsSelected = on;
                if (child.Tool is IChildMatsEditorTool childTool && childTool.IsEnabled != on)
                {
                    childTool.IsEnabled = on;
                }
            }
        }

        private void SetEditorTool(IMatsEditorTool tool)
        {
            var editor = this.EditorViewport?.Editor;
            if (editor != null)
            {
                editor.ActiveTool = tool;
            }
        }
    }
}
