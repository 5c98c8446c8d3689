using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Tree
{
    /// <summary>
    /// An item of a tree shown by its header.
    /// </summary>
    public class TreeItem : NotifyPropertyChangedObjectBase, ITreeItemData
    {
        private string header;

        public TreeItem()
        {
        }

        public TreeItem(string header)
        {
            this.header = header;
        }

        public string Header
        {
            get => header;
            set => SetProperty(ref header, value);
        }
    }
}
