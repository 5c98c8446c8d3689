using System;
using MeldaZa.Products.Mats.Viewports.API;

namespace MeldaZa.Products.Mats.Viewports
{
    /// <summary>
    /// The viewport that was active and the one that becomes active.
    /// </summary>
    internal class ActiveViewportChangedEventArgs : EventArgs
    {
        public ActiveViewportChangedEventArgs(IViewport oldViewport, IViewport newViewport)
        {
            this.OldViewport = oldViewport;
            this.NewViewport = newViewport;
        }

        public IViewport OldViewport { get; }

        public IViewport NewViewport { get; }
    }

    /// <summary>
    /// A new viewport; handlers of active viewport changes can take it, with the new viewport set.
    /// </summary>
    internal sealed class ViewportCreatedEventArgs : ActiveViewportChangedEventArgs
    {
        public ViewportCreatedEventArgs(IViewport viewport) : base(null, viewport)
        {
        }

        public IModelEditorViewport EditorViewport => this.NewViewport as IModelEditorViewport;
    }

    /// <summary>
    /// The viewport that was closed.
    /// </summary>
    internal sealed class ViewportClosedEventArgs : EventArgs
    {
        public ViewportClosedEventArgs(IViewport viewport)
        {
            this.Viewport = viewport;
        }

        public IViewport Viewport { get; }
    }

    /// <summary>
    /// The model editor viewport whose overlay ran a command.
    /// </summary>
    internal sealed class ViewportOverlayCommandExecutedEventArgs : EventArgs
    {
        public ViewportOverlayCommandExecutedEventArgs(IModelEditorViewport editorViewport)
        {
            this.EditorViewport = editorViewport;
        }

        public IModelEditorViewport EditorViewport { get; }
    }
}
