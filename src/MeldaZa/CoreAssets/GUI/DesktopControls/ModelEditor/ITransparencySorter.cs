namespace MeldaZa.CoreAssets.GUI.DesktopControls.ModelEditor
{
    /// <summary>
    /// Orders the transparent drawings from back to front; a bulk update sorts once at its end.
    /// </summary>
    public interface ITransparencySorter
    {
        void PerformTransparencySort();

        IBulkUpdateScope BeginBulkUpdate();
    }
}
