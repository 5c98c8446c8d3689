using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Grid
{
    /// <summary>
    /// The data grid of the views; it reports whether any of its cells holds an invalid value.
    /// </summary>
    public class GridControl : RadGridView, IGridControl
    {
        public bool HasValidationErrors() => Validation.GetHasError(this);
    }
}
