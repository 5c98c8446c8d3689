using System;
using MeldaZa.Products.Mats.Editor.API;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// An editor tool asks its toolbar to switch it on or off.
    /// </summary>
    internal sealed class RequestToggleToolEventArgs : EventArgs
    {
        public RequestToggleToolEventArgs(IMatsEditorTool tool)
        {
            this.Tool = tool;
        }

        public IMatsEditorTool Tool { get; }
    }
}
