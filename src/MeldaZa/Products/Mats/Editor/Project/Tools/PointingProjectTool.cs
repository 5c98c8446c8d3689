/*
 * Pointing tool for the project scope: after the base key-up handling, releasing Escape sends a
 * request through the message bus to enable selection mode.
 */
using System.Windows.Input;
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;

namespace MeldaZa.Products.Mats.Editor.Project.Tools
{
    internal sealed class PointingProjectTool : PointingTool
    {
        public PointingProjectTool(IToolServices services) 
            : base(services)
        {
        }

        public override void HandleKeyUp(KeyEventArgs args)
        {
            base.HandleKeyUp(args);
            if (args.Key == Key.Escape)
                Services.MessageBus.RequestEnableSelectionMode();
        }
    }
}
