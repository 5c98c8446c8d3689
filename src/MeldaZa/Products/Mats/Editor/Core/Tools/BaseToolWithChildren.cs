/*
 * Sends each editor event of a parent tool to its enabled child tools before the parent deals with
 * it. Each HandleChild method makes the same call on every child whose IsEnabled is true. It
 * returns whether any such child existed, and a deriving tool can use that to skip its own
 * handling. Which child is on is set from outside, e.g. by the toolbar's SwitchChildren, while
 * HandleChildDeactivate switches them all off.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using MeldaZa.Products.Mats.Editor.API;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.Core.Tools
{
    /// <summary>
    /// A tool with switchable child tools (e.g. moving grid lines inside grid selection): while a
    /// child is enabled it gets the events first, and the parent skips an event a child took.
    /// </summary>
    internal abstract class BaseToolWithChildren : MatsEditorTool
    {
        protected BaseToolWithChildren(IToolServices services) : base(services)
        {
        }

        /// <summary>
        /// Only children in this list are reached, and each one only while its own IsEnabled is
        /// true.
        /// </summary>
        protected List<IChildMatsEditorTool> ChildTools { get; } = new List<IChildMatsEditorTool>();

        /// <summary>
        /// Copied with ToList each time it is read, so a loop runs over the children enabled at its
        /// start, even when a child is switched off inside it.
        /// </summary>
        private IEnumerable<IChildMatsEditorTool> EnabledChildren => this.ChildTools.Where(item => item.IsEnabled).ToList();

        protected bool HandleChildToolMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition) =>
            this.ForEnabled(tool => tool.HandleMouseDown(args, screenPosition, planePosition));

        protected bool HandleChildToolMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition) =>
            this.ForEnabled(tool => tool.HandleMouseUp(args, screenPosition, planePosition));

        protected bool HandleChildToolMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition) =>
            this.ForEnabled(tool => tool.HandleMouseMove(args, screenPosition, planePosition));

        protected bool HandleChildToolDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition) =>
            this.ForEnabled(tool => tool.HandleDrawOverlay(data, screenPosition, planePosition));

        protected bool HandleChildToolKeyDown(KeyEventArgs args) => this.ForEnabled(tool => tool.HandleKeyDown(args));

        protected bool HandleChildToolKeyUp(KeyEventArgs args) => this.ForEnabled(tool => tool.HandleKeyUp(args));

        protected bool HandleChildToolDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args) =>
            this.ForEnabled(tool => tool.HandleDynamicInputCoordinateCommited(args));

        protected bool HandleChildDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args) =>
            this.ForEnabled(tool => tool.HandleDynamicInputCoordinateChange(args));

        protected bool HandleChildDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args) =>
            this.ForEnabled(tool => tool.HandleDynamicInputCoordinateValidation(args));

        protected bool HandlyChildDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args) =>
            this.ForEnabled(tool => tool.HandleDynamicInputCoordinateSnapRequested(args));

        /// <summary>
        /// True means an enabled child took the cancel.
        /// </summary>
        protected bool HandleChildToolCancel() => this.ForEnabled(tool => tool.Cancel());

        /// <summary>
        /// Switches every child off, e.g. when the parent tool is deactivated.
        /// </summary>
        protected void HandleChildDeactivate()
        {
            foreach (var tool in this.EnabledChildren)
            {
                // Each child is told first, while still enabled, and then switched off; once off,
                // it gets no further events.
                tool.OnDeactivated();
                tool.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns true as soon as one child is enabled, whether or not that child acted on the
        /// event; two enabled children would both get the call. With none enabled, nothing runs and
        /// the result is false.
        /// </summary>
        private bool ForEnabled(System.Action<IChildMatsEditorTool> action)
        {
            var any = false;
            foreach (var tool in this.EnabledChildren)
            {
                action(tool);
                any = true;
            }

            return any;
        }
    }
}
