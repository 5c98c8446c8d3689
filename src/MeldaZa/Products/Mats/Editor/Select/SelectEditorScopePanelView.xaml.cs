/*
 * Code-behind for the select panel view. It builds the XAML-defined content and exposes the four
 * named property editors inside it (nodes, slabs, columns, piles) through the view interface, so
 * the panel view model can bind each one to its own editor view model.
 */
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Select
{
    /// <summary>
    ///     Interaction logic for SelectEditorScopePanelView.xaml
    /// </summary>    
    public sealed partial class SelectEditorScopePanelView  : BaseView, ISelectEditorScopePanelView
    {
        public SelectEditorScopePanelView()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        public Nodes.INodesPropertiesEditor NodesPropertiesEditor => MyNodesPropertiesEditorView;

        /// <inheritdoc />
        public Slabs.ISlabPropertiesEditor SlabPropertiesEditor => MySlabPropertiesEditor;

        /// <inheritdoc />
        public Columns.IColumnPropertiesEditor ColumnPropertiesEditor => MyColumnsPropertiesEditor;

        /// <inheritdoc />
        public Piles.IPilePropertiesEditorView PilePropertiesEditor => MyPilePropertiesEditor;
    }
}
