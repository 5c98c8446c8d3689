/*
 * Code-behind for the pile properties editor view; it only loads its XAML content.
 */
using MeldaZa.Products.Mats.Views.Core;
using System.Windows;

namespace MeldaZa.Products.Mats.Editor.Piles
{
    /// <summary>
    /// Interaction logic for PilePropertiesEditor.xaml
    /// </summary>
    public sealed partial class PilePropertiesEditor : BaseView, IPilePropertiesEditorView
    {
        public PilePropertiesEditor()
        {
            InitializeComponent();
        }
    }
}
