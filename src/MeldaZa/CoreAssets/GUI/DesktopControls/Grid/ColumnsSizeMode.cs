namespace MeldaZa.CoreAssets.GUI.DesktopControls.Grid
{
    /// <summary>
    /// How the grid sizes its columns: not at all, to fit the grid, or never narrower than they have been.
    /// </summary>
    public enum ColumnsSizeMode
    {
        None,
        AdjustAutomatically,
        MaintainMaxSize
    }
}
