using System.Windows;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    /// <summary>
    /// Tells whether the value typed in an input has been written to its binding source.
    /// </summary>
    public static class BoundValueInfo
    {
        public static readonly DependencyProperty IsBoundValueCommittedProperty =
            DependencyProperty.RegisterAttached("IsBoundValueCommitted", typeof(bool), typeof(BoundValueInfo), new PropertyMetadata(true));

        public static bool GetIsBoundValueCommitted(DependencyObject element) => (bool)element.GetValue(IsBoundValueCommittedProperty);

        public static void SetIsBoundValueCommitted(DependencyObject element, bool value) => element.SetValue(IsBoundValueCommittedProperty, value);
    }
}
