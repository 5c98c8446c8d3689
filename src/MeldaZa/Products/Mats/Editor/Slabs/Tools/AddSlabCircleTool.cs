/*
 * Acts as a single tool that holds three circle tools and forwards each editor event, the
 * activation calls and Cancel to whichever one is selected. Switching the selection disables the
 * old tool and carries the active state over to the new one. Tools[0] is the by-diameter tool, the
 * default that the constructor selects and that SilentlySwitchToDefaultTool restores.
 */
namespace MeldaZa.Products.Mats.Editor.Slabs.Tools
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Core;
    using MeldaZa.Products.Mats.Editor.API.Tools;
    using MeldaZa.Products.Mats.Editor.Core;
    using Point = System.Drawing.Point;
    using Point3D = devDept.Geometry.Point3D;

    /// <summary>
    /// The circle slab button's tool: it hands every event to the chosen way of drawing a circle
    /// (by diameter, by radius or by three points); by diameter is the default.
    /// </summary>
    internal sealed class AddSlabCircleTool : MatsEditorTool, IAddSlabCircleTool
    {
        /// <summary>
        /// Never null: the constructor sets it, and the setter rejects null.
        /// </summary>
        private IAddCircleToolCore selectedTool;

        public AddSlabCircleTool(IToolServices services, IAddSlabCircleDiameterTool diameterTool,
            IAddSlabCircleByRadiusTool radiusTool, IAddSlabCircleByThreePointsTool threePointsTool)
            : base(services)
        {
            // This order makes Tools[0] the by-diameter tool, which SilentlySwitchToDefaultTool
            // relies on as the default.
            this.Tools = new IAddCircleToolCore[] { diameterTool, radiusTool, threePointsTool };
            this.selectedTool = diameterTool;
        }

        public IReadOnlyList<IAddCircleToolCore> Tools { get; }

        public IAddCircleToolCore SelectedTool
        {
            get => this.selectedTool;
            set
            {
                // A null value is ignored, so clearing the binding cannot leave the tool without a
                // circle mode; choosing the same tool again does nothing.
                if (value == null || value == this.selectedTool)
                {
                    return;
                }

                // Read before the old tool is disabled. The new tool is enabled only if this tool
                // is active: when active, the old tool ends disabled and the new one enabled; when
                // inactive, both end disabled.
                var wasActive = this.IsActive;
                this.selectedTool.IsEnabled = false;
                this.selectedTool = value;
                this.selectedTool.IsEnabled = wasActive;
                this.RaisePropertyChanged(nameof(this.SelectedTool));
            }
        }

        /// <summary>
        /// Goes back to the default circle (by diameter) without switching any tool on.
        /// </summary>
        public void SilentlySwitchToDefaultTool()
        {
            // Disables every tool but the default one and leaves the default's IsEnabled as it is,
            // so nothing starts drawing.
            foreach (var tool in this.Tools.Where(item => item != this.Tools[0]))
            {
                tool.IsEnabled = false;
            }

            // Writes the field directly and bypasses the setter's enabling logic, but still raises
            // PropertyChanged so bound controls show the default.
            this.selectedTool = this.Tools[0];
            this.RaisePropertyChanged(nameof(this.SelectedTool));
        }

        public override void OnActivated()
        {
            base.OnActivated();
            // The selected tool is enabled before its own OnActivated runs; deactivation below
            // runs the steps in the reverse order.
            this.selectedTool.IsEnabled = true;
            this.selectedTool.OnActivated();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            this.selectedTool.OnDeactivated();
            this.selectedTool.IsEnabled = false;
        }

        /// <summary>
        /// Cancel goes only to the selected tool; the base implementation is not called here.
        /// </summary>
        public override void Cancel() => this.selectedTool.Cancel();

        public override void HandleChangedState() => this.selectedTool.HandleChangedState();

        public override void HandleMouseDown(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition) => this.selectedTool.HandleMouseDown(args, screenPosition, planePosition);

        public override void HandleMouseUp(MouseButtonEventArgs args, Point screenPosition, Point3D planePosition) => this.selectedTool.HandleMouseUp(args, screenPosition, planePosition);

        public override void HandleMouseMove(MouseEventArgs args, Point screenPosition, Point3D planePosition) => this.selectedTool.HandleMouseMove(args, screenPosition, planePosition);

        public override void HandleDrawOverlay(devDept.Eyeshot.Environment.DrawSceneParams data, Point screenPosition, Point3D planePosition) => this.selectedTool.HandleDrawOverlay(data, screenPosition, planePosition);

        public override void HandleKeyDown(KeyEventArgs args) => this.selectedTool.HandleKeyDown(args);

        public override void HandleKeyUp(KeyEventArgs args) => this.selectedTool.HandleKeyUp(args);

        public override void HandleDynamicInputCoordinateChange(DynamicInputCoordinateEventArgs args) => this.selectedTool.HandleDynamicInputCoordinateChange(args);

        public override void HandleDynamicInputCoordinateCommited(DynamicInputCoordinateEventArgs args) => this.selectedTool.HandleDynamicInputCoordinateCommited(args);

        public override void HandleDynamicInputCoordinateValidation(DynamicInputValueValidationEventArgs args) => this.selectedTool.HandleDynamicInputCoordinateValidation(args);

        public override void HandleDynamicInputCoordinateSnapRequested(DynamicInputCoordinateSnapEventArgs args) => this.selectedTool.HandleDynamicInputCoordinateSnapRequested(args);

        public override bool HandleInputPoint(Point3D point, bool isPreciseInput = false) => this.selectedTool.HandleInputPoint(point, isPreciseInput);
    }
}
