/*
 * Code-behind for the columns editor panel, which builds its XAML layout and exposes the embedded
 * properties editor control to its view model.
 */
using System.Windows.Markup;


using MeldaZa.Products.Mats.Views.Core;

using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Editor.Columns
{
    /// <summary>
    /// Interaction logic for ColumnsEditorPanelView.xaml
    /// </summary>
    public sealed partial class ColumnsEditorPanelView : API.IColumnsEditorPanelView
    {
        public ColumnsEditorPanelView()
        {
            InitializeComponent();
        }

        #region IColumnsEditorPanelView Members
        /// <summary>
        /// Returns the named child control so ColumnsEditorPanelViewModel.OnViewInitialized can
        /// attach a ColumnPropertiesEditorViewModel to it.
        /// </summary>
        public Editor.Columns.IColumnPropertiesEditor PropertiesEditor
        {
            get { return this.MyPropertiesEditor; }
        }
        #endregion
    }
}
