/*
 * Builds the load editor toolbar by wrapping the area load and point load tools in ToolWrapper
 * instances. It also exposes a command that makes the wrapper passed as its parameter the base
 * manager's active tool. Panels compare ActiveTool with these wrappers by reference, so the
 * wrappers are created once in the constructor and never replaced.
 */
using Telerik.Windows.Controls;
using JetBrains.Annotations;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Editor.Loads.Tools
{
    internal sealed class LoadEditorScopeToolbarManager : ScopeToolbarManager, ILoadEditorScopeToolbarManager
    {
        public LoadEditorScopeToolbarManager(IViewportsManager context, IAreaLoadTool areaLoadTool, IPointLoadTool pointLoadTool, IMessageBus messageBus)
            : base(context, messageBus)
        {
            AreaLoadWrapper = new ToolWrapper(areaLoadTool);
            PointLoadWrapper = new ToolWrapper(pointLoadTool);
            ActivateLoadTypeCommand = new DelegateCommand(MyExecuteActivateLoadTypeCommand, MyCanExecuteActivateLoadTypeCommand);
        }

        public ToolWrapper AreaLoadWrapper { get; }

        public ToolWrapper PointLoadWrapper { get; }

        public DelegateCommand ActivateLoadTypeCommand { get; }

        /// <summary>
        /// Always returns true, so the command is never disabled.
        /// </summary>
        [UsedImplicitly]
        private bool MyCanExecuteActivateLoadTypeCommand(object parameter)
        {
            return true;
        }

        /// <summary>
        /// The reference comparison skips reactivating the current tool; a parameter that is not a
        /// ToolWrapper reaches ActivateTool as null through the as cast.
        /// </summary>
        private void MyExecuteActivateLoadTypeCommand(object parameter)
        {
            if (parameter != ActiveTool)
            {
                ActivateTool(parameter as ToolWrapper);
            }
        }
    }
}
