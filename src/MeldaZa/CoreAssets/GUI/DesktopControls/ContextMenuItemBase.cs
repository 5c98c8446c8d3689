using MeldaZa.CoreAssets.GUI.DesktopControls.Tree;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// An item of a context menu.
    /// </summary>
    public abstract class ContextMenuItemBase : TreeItem
    {
    }
}
