namespace MeldaZa.CoreAssets.GUI.DesktopControls.Grid
{
    /// <summary>
    /// A data grid of a definition view.
    /// </summary>
    public interface IGridControl
    {
        object SelectedItem { get; set; }

        bool HasValidationErrors();
    }
}
