/*
 * The left column's view: its constructor only loads the layout defined in XAML through
 * InitializeComponent and adds no logic.
 */
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Core.UI
{
    /// <summary>
    /// Interaction logic for EditorLeftPanelView.xaml
    /// </summary>
    public sealed partial class EditorLeftPanelView : BaseView, IEditorLeftPanelView
    {
        public EditorLeftPanelView()
        {
            this.InitializeComponent();
        }
    }
}
