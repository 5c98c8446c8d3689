/*
 * Code-behind for the pile definition panel. It loads its markup and exposes the pile grid and the
 * pile form view through IDefinePilePanelView. Because it derives from BaseDefinitionView, clicks
 * and Tab are held back while a text box holds an invalid value.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Views.ProjectData
{
    /// <summary>
    ///     Interaction logic for DefinePilePanelView.xaml
    /// </summary>
    public sealed partial class DefinePilePanelView : BaseDefinitionView, IDefinePilePanelView
    {
        public DefinePilePanelView()
        {
            InitializeComponent();
        }

        public BaseGridControl DefinitionGrid { get { return PileGrid; } }
        public IView FormView { get { return PileFormView; } }

        #region IView Members

// this region is to satisfy an explicit interface. ignore warnings

#pragma warning disable 0067
        event MouseButtonEventHandler IView.PreviewMouseDown
        {
            // IView subscribers are added to the inherited routed PreviewMouseDown, the same event
            // the base class handles.
            add { base.PreviewMouseDown += value; }
            remove { base.PreviewMouseDown -= value; }
        }
#pragma warning restore 0067

        #endregion
    }
}
