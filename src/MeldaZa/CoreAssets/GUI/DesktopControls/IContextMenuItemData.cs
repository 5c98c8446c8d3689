using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls.Tree;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// A context menu item that runs a command.
    /// </summary>
    public interface IContextMenuItemData : ITreeItemData
    {
        ICommand Command { get; set; }
    }
}
