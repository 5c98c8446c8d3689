/*
 * Code-behind for the restraints properties editor control. After loading its XAML, it offers
 * three methods that close the drop-downs of DzComboBox, RxComboBox and RyComboBox, which the view
 * model calls at the end of its fix and clear commands. As in the panel view, the explicit
 * IView.PreviewMouseDown event adds and removes handlers on the element's own PreviewMouseDown
 * event.
 */
using System.Windows.Input;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;


namespace MeldaZa.Products.Mats.Editor.Restraints
{
    public sealed partial class RestraintsPropertiesEditor : BaseView, IRestraintsPropertiesEditor, IView
    {
        #region Constructors

        public RestraintsPropertiesEditor()
        {
            InitializeComponent();
        }

        #endregion
        #region Public methods

        public void CollapseDzComboBox()
        {
            DzComboBox.IsDropDownOpen = false;
        }

        public void CollapseRxComboBox()
        {
            RxComboBox.IsDropDownOpen = false;
        }

        public void CollapseRyComboBox()
        {
            RyComboBox.IsDropDownOpen = false;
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
