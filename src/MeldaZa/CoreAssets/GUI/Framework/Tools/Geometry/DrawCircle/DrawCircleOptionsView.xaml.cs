/*
 * Code-behind for the circle tool's options view: it loads the XAML content and passes the
 * IToolOptionsView DataContext straight through to the control's own DataContext, so assigning it
 * through the interface binds the view.
 */
using System.Windows.Controls;
using MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Geometry.DrawCircle
{
    public sealed partial class DrawCircleOptionsView : ToolOptionsViewBase, IDrawCircleOptionsView
    {
        public DrawCircleOptionsView()
        {
            this.InitializeComponent();
        }

        object IToolOptionsView.DataContext
        {
            get => this.DataContext;
            set => this.DataContext = value;
        }
    }
}
