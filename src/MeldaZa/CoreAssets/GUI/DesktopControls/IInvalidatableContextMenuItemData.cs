using MeldaZa.CoreAssets.GUI.DesktopControls.Tree;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// A context menu item whose command state can be re-queried.
    /// </summary>
    public interface IInvalidatableContextMenuItemData : ITreeItemData
    {
        IDelegateCommand Command { get; set; }
    }
}
