using System;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    /// <summary>
    /// A bulk update of the drawings; the pending work is done once when it is disposed.
    /// </summary>
    public interface IBulkUpdateScope : IDisposable
    {
        /// <summary>
        /// Whether the view is refreshed when the scope ends.
        /// </summary>
        bool RefreshOnCompletion { get; set; }
    }
}
