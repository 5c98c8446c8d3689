/*
 * Adds one behavior to the shared pointing tool for the model display scope: after the base key-up
 * handling, releasing Escape asks the message bus to enable selection mode.
 */
using MeldaZa.Products.Mats.Editor.Core;
using MeldaZa.Products.Mats.Editor.Core.Tools;
using MeldaZa.Products.Mats.Viewports.API;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Editor.ModelDisplay.Tools
{
  internal sealed class PointingModelEditorTool : PointingTool
  {
    public PointingModelEditorTool(IToolServices services) : base(services)
    {
    }

    /// <inheritdoc />
    public override void HandleKeyUp(KeyEventArgs args)
    {
      base.HandleKeyUp(args);

      if (args.Key == Key.Escape)
      {
        Services.MessageBus.RequestEnableSelectionMode();
      }
    }
  }
}
