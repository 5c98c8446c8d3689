/*
 * Code-behind for the node properties view; it loads its XAML and exposes the embedded
 * MyRestraintsPropertiesEditor control through INodesPropertiesEditor.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Editor.Restraints;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Nodes {
    /// <summary>
    /// Interaction logic for NodesPropertiesEditor.xaml
    /// </summary>

    public sealed partial class NodesPropertiesEditor : BaseView, INodesPropertiesEditor{
        public NodesPropertiesEditor() {
            InitializeComponent();
        }

        public IRestraintsPropertiesEditor RestraintsPropertiesEditor {
            get
            {
                return MyRestraintsPropertiesEditor;
            }
        }
    }
}
