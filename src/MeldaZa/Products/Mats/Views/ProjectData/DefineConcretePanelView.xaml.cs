/*
 * Code-behind for the concrete definition panel. It loads its markup and exposes the concrete grid
 * through IDefineConcretePanelView. It derives from BaseView, so it has no form view and none of
 * the click or Tab blocking that BaseDefinitionView adds.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Views.ProjectData
{
    /// <summary>
    /// Interaction logic for DefineConcretePanelView.xaml
    /// </summary>
    public sealed partial class DefineConcretePanelView : BaseView, IDefineConcretePanelView
    {
        public DefineConcretePanelView()
        {
            InitializeComponent();
        }


        public BaseGridControl DefinitionGrid { get { return ConcreteGrid; } }

        #region IView Members

        // this region is to satisfy an explicit interface. ignore warnings

#pragma warning disable 0067
        event MouseButtonEventHandler IView.PreviewMouseDown
        {
            // Handlers added through IView go straight to the inherited routed PreviewMouseDown
            // event.
            add { base.PreviewMouseDown += value; }
            remove { base.PreviewMouseDown -= value; }
        }
#pragma warning restore 0067
        #endregion
    }
}
