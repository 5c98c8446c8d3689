/*
 * Code-behind for the restraints editor panel. It loads its XAML and exposes the nested properties
 * editor control through the IRestraintsEditorPanelView interface. The explicit
 * IView.PreviewMouseDown event passes handler registration straight to the element's own
 * PreviewMouseDown event, so subscribers through the interface receive the control's real
 * mouse-down events.
 */
using System.Windows.Input;
using MeldaZa.Products.Mats.Editor.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;

namespace MeldaZa.Products.Mats.Editor.Restraints
{
    /// <summary>
    /// Interaction logic for RestraintsEditorPanelView.xaml
    /// </summary>
    public sealed partial class RestraintsEditorPanelView : BaseView, IView, IRestraintsEditorPanelView
    {
        #region Properties

        public IRestraintsPropertiesEditor PropertiesEditor => MyPropertiesEditor;

        #endregion
        #region Constructors

        public RestraintsEditorPanelView()
        {
            InitializeComponent();
        }

        #endregion

        event MouseButtonEventHandler IView.PreviewMouseDown
        {
            add
            {
                PreviewMouseDown += value;
            }

            remove
            {
                PreviewMouseDown -= value;
            }
        }
    }
}
