/*
 * Code-behind for the design parameters panel. It loads its markup and exposes both the parameters
 * grid and the parameters form view. Because it derives from BaseDefinitionView, clicks and Tab
 * are swallowed while a text box in the panel holds an invalid value.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;
using MeldaZa.Products.Mats.Views.Core;
using System.Windows.Input;

namespace MeldaZa.Products.Mats.Views.ProjectData
{
    /// <summary>
    /// Interaction logic for DefineDesignParametersPanelView.xaml
    /// </summary>
    public sealed partial class DefineDesignParametersPanelView : BaseDefinitionView, IDefineDesignParametersPanelView
    {
        public DefineDesignParametersPanelView()
        {
            InitializeComponent();
        }

        public BaseGridControl DefinitionGrid { get { return DesignParametersGrid; } }
        /// <summary>
        /// This form view holds the BaseFormView that the inherited validation check looks for
        /// among a text box's parents.
        /// </summary>
        public IView FormView { get { return DesignParametersFormView; } }

        #region IView Members

        // this region is to satisfy an explicit interface. ignore warnings

#pragma warning disable 0067
        event MouseButtonEventHandler IView.PreviewMouseDown
        {
            // Forwards IView subscriptions to the inherited routed PreviewMouseDown, which the
            // base class also hooks.
            add { base.PreviewMouseDown += value; }
            remove { base.PreviewMouseDown -= value; }
        }
#pragma warning restore 0067
        #endregion
    }
}
