/*
 * Holds two observable collections of tree item data, one global and one local, both created empty
 * in the constructor; their private setters mean callers fill the collections but never replace
 * them.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Tree;
using MeldaZa.CoreAssets.GUI.Framework.Collections;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public sealed class ModelEditorContextMenuService : IModelEditorContextMenuService
    {
        public ModelEditorContextMenuService()
        {
            GlobalContextMenuItems = new CustomObservableCollection<ITreeItemData>();
            LocalContextMenuItems = new CustomObservableCollection<ITreeItemData>();
        }

        public CustomObservableCollection<ITreeItemData> GlobalContextMenuItems { get; private set; }
        public CustomObservableCollection<ITreeItemData> LocalContextMenuItems { get; private set; }
    }
}
