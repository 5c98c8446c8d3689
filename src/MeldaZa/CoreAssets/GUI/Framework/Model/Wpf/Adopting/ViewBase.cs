using System.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Wpf.Adopting
{
    /// <summary>
    /// Base of the WPF views: a user control bound to its view model through the data context.
    /// </summary>
    public class ViewBase : UserControl, IView
    {
    }
}
