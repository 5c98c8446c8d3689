namespace MeldaZa.CoreAssets.GUI.DesktopControls.Tree
{
    /// <summary>
    /// An item of a tree or a menu, shown by its header.
    /// </summary>
    public interface ITreeItemData
    {
        string Header { get; set; }
    }
}
