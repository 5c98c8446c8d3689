using System;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// A value that changed from its old to its new value.
    /// </summary>
    public class SelectedItemChangedEventArgs<T> : EventArgs
    {
        public SelectedItemChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
