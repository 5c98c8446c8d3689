using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Editor.API;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using MeldaZa.Products.Mats.Editor.Select.Tools.Select;
using devDept.Eyeshot;
using static devDept.Eyeshot.Environment;

namespace MeldaZa.Products.Mats.Editor.Select.Tools
{
    // This sealed class manages multiple tools and orchestrates their interactions.
    sealed class MultiToolManager : IMatsEditorTool
    {
        // List to hold all tools.
        private readonly List<IMultiToolChild> tools = new List<IMultiToolChild>();

        // Constructor that initializes the MultiToolManager with primary and additional tools.
        public MultiToolManager(IMultiToolChild primary, params IMultiToolChild[] children)
        {
            // The primary tool goes last, so among tools with the same working state it is reached
            // after the children, and first when order is reversed for drawing.
            tools.AddRange(children);
            tools.Add(primary);
        }

        // Method called when the tool is activated. Executes the action for each tool.
        public void OnActivated() => ExecuteInOrder((tool) => tool.OnActivated());

        // Method called when the tool is deactivated. Executes the action for each tool.
        public void OnDeactivated() => ExecuteInOrder((tool) => tool.OnDeactivated());

        // Method to handle state changes. Executes the action for each tool.
        public void HandleChangedState() => ExecuteInOrder((tool) => tool.HandleChangedState());

        // Method to handle cancellation. Executes the action for each tool.
        public void Cancel() => ExecuteInOrder((tool) => tool.Cancel());

        // Method to handle mouse up events. Executes the action for each working tool.
        public void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
            => ExecuteInOrder((tool) => tool.HandleMouseUp(args, screenPosition, planePosition), mustBeWorking: true);

        // Method to handle mouse down events. Executes the action for each tool and checks for right-click.
        public void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition)
        {
            // A right button press goes only to working tools (and the select tool); any other
            // button is offered to every tool.
            var rightClick = args.ChangedButton == MouseButton.Right;
            ExecuteInOrder((tool) => tool.HandleMouseDown(args, screenPosition, planePosition), mustBeWorking: rightClick);
        }

        // Method to handle mouse move events. Executes the action for each tool.
        public void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition)
            => ExecuteInOrder((tool) => tool.HandleMouseMove(args, screenPosition, planePosition));

        // Method to handle draw overlay events. Executes the action for each tool in reverse order.
        public void HandleDrawOverlay(DrawSceneParams data, Point screenPosition, Point3D planePosition)
            => ExecuteInOrder((tool) => tool.HandleDrawOverlay(data, screenPosition, planePosition), ignoreChecks: true, reverse: true);

        // Method to handle key down events. Executes the action for each tool.
        public void HandleKeyDown(KeyEventArgs args) => ExecuteInOrder((tool) => tool.HandleKeyDown(args));

        // Method to handle key up events. Executes the action for each working tool.
        public void HandleKeyUp(KeyEventArgs args) => ExecuteInOrder((tool) => tool.HandleKeyUp(args), mustBeWorking: true);

        // Method to handle dynamic input coordinate changes. Executes the action for each tool.
        public void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args)
            => ExecuteInOrder((tool) => tool.HandleDynamicInputCoordinateChange(args), mustBeWorking: true);

        // Method to handle committed dynamic input coordinates. Executes the action for each tool.
        public void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args)
            => ExecuteInOrder((tool) => tool.HandleDynamicInputCoordinateCommited(args), mustBeWorking: true);

        // Method to handle dynamic input coordinate validation. Executes the action for each tool.
        public void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args)
            => ExecuteInOrder((tool) => tool.HandleDynamicInputCoordinateValidation(args), mustBeWorking: true);

        // Method to handle dynamic input coordinate snap requests. Executes the action for each tool.
        public void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args)
            => ExecuteInOrder((tool) => tool.HandleDynamicInputCoordinateSnapRequested(args), mustBeWorking: true);

        // Method to invalidate contexts of all tools.
        public void InvalidateToolsContexts() 
            => tools.ForEach((item) => item.InvalidateContext());

        // Method to check if any tool is currently working.
        public bool IsAnyToolWorking()
            => tools.Any((item) => item.IsWorking);

        // Private method to execute an action for each tool in a specific order and state.
        private void ExecuteInOrder(Action<IMultiToolChild> action, bool ignoreChecks = false, bool mustBeWorking = false, bool reverse = false)
        {
            // Order tools by their working state and optionally reverse the order.
            var orderedTools = tools.OrderByDescending((item) => item.IsWorking).ToList();
            // Reversal puts idle tools first and working tools last, so for overlays the active
            // tool draws on top.
            if (reverse)
                orderedTools.Reverse();

            // Tools are visited working-first; the sort is stable, so ties keep the list order,
            // children before primary.
            foreach (var tool in orderedTools)
            {
                // Special case: allow SelectObjectsToolImpl to always be executed
                var isSelectObjectsTool = tool is SelectObjectsToolImpl;

                // A tool is considered "working" if it's explicitly working or if it's the special SelectObjectsToolImpl
                var isToolEffectivelyWorking = tool.IsWorking || isSelectObjectsTool;
                var wasWorking = tool.IsWorking;

                // Execute the action if the tool meets the criteria
                if (!mustBeWorking || isToolEffectivelyWorking)
                {
                    // The select tool counts as working for the filter, so it receives events that
                    // require a working tool even while idle.
                    action(tool);

                    // Optionally check if the tool's working state has changed
                    if (!ignoreChecks)
                    {
                        // The actual state before the call is compared, so a tool that starts
                        // working, or a working tool that stops, counts as a change.
                        var stateChanged = wasWorking != tool.IsWorking;
                        // Once a tool is working after handling the event, or its state changed,
                        // it takes the event and later tools never see it.
                        if (tool.IsWorking || stateChanged)
                        {
                            // Invalidate all tools' contexts if the working state changes
                            if (stateChanged)
                            {
                                // A state change may alter what other tools should show, so every
                                // context is invalidated before dispatch stops.
                                InvalidateToolsContexts();
                                break;
                            }
                            else
                                break;
                        }
                    }
                }
            }
        }
    }
}
