/*
 * Code-behind for the column properties editor view; its constructor loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows.Markup;
using MeldaZa.Products.Mats.Views.Core;


namespace MeldaZa.Products.Mats.Editor.Columns
{
    /// <summary>
    /// Interaction logic for ColumnPropertiesEditor.xaml
    /// </summary>
    public sealed partial class ColumnPropertiesEditor : IColumnPropertiesEditor
    {
        public ColumnPropertiesEditor()
        {
            InitializeComponent();
        }
    }
}
