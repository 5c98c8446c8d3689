/*
 * Code-behind for the column definition panel. It loads its markup and exposes the column grid and
 * the column form view through IDefineColumnPanelView. Because it derives from BaseDefinitionView,
 * it blocks clicks and Tab while a text box holds an invalid value.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Views.ProjectData
{
    /// <summary>
    /// Interaction logic for DefineColumnPanelView.xaml
    /// </summary>
    public sealed partial class DefineColumnPanelView : BaseDefinitionView, IDefineColumnPanelView
    {
        public DefineColumnPanelView()
        {
            InitializeComponent();
        }

        public BaseGridControl DefinitionGrid { get { return ColumnGrid; } }
        public IView FormView { get { return ColumnFormView; } }

        #region IView Members

        // this region is to satisfy an explicit interface. ignore warnings

#pragma warning disable 0067
        event MouseButtonEventHandler IView.PreviewMouseDown
        {
            // Forwards to the inherited routed PreviewMouseDown, so handlers added through IView
            // attach to the same event the base class hooks.
            add { base.PreviewMouseDown += value; }
            remove { base.PreviewMouseDown -= value; }
        }
#pragma warning restore 0067
        #endregion
    }
}
