/*
 * Code-behind for the nodes editor panel; it only loads its XAML and exposes the view as
 * INodesEditorPanelView.
 */
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Nodes {
    /// <summary>
    /// Interaction logic for NodesEditorPanelView.xaml
    /// </summary>

    public sealed partial class NodesEditorPanelView : BaseView, INodesEditorPanelView{
        public NodesEditorPanelView() {
            InitializeComponent();
        }
    }
}
