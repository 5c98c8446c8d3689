/*
 * Exposes two observable collections of tree items: the model editor's global context menu entries
 * and its local ones.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Tree;
using MeldaZa.CoreAssets.GUI.Framework.Collections;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface IModelEditorContextMenuService
    {
        CustomObservableCollection<ITreeItemData> GlobalContextMenuItems { get; }

        CustomObservableCollection<ITreeItemData> LocalContextMenuItems { get; }
    }
}
