/*
 * Tool lifecycle is activation, deactivation, state change and cancel; input arrives as mouse,
 * key, overlay drawing and dynamic input handlers.
 */
using System.Windows.Input;
using devDept.Geometry;
using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
using Point = System.Drawing.Point;

namespace MeldaZa.Products.Mats.Editor.API
{
    /// <summary>
    /// An editor tool: the active tool of a model editor viewport gets its mouse, key, overlay and
    /// dynamic input events.
    /// </summary>
    internal interface IMatsEditorTool
    {
        void OnActivated();

        void OnDeactivated();

        void HandleChangedState();

        /// <summary>
        /// Separate from OnDeactivated, so a tool can be cancelled without leaving it.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Each mouse handler gets both the screen pixel position and the matching point on the
        /// plane.
        /// </summary>
        void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition);

        void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition);

        void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition);

        /// <summary>
        /// Overlay drawing gets the same two positions as the mouse handlers.
        /// </summary>
        void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition);

        void HandleKeyDown(KeyEventArgs args);

        void HandleKeyUp(KeyEventArgs args);

        /// <summary>
        /// Dynamic input reports each change, the commit, validation and snap requests as separate
        /// calls.
        /// </summary>
        void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args);

        void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args);

        void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args);

        void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args);
    }
}
