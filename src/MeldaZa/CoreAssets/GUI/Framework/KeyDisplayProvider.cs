using System;
using System.Windows;
using System.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Wraps the content of a button whose shortcut key is shown beside it; the key is the one bound to
    /// the property <see cref="PropertyName"/> of the <see cref="Context"/> type.
    /// </summary>
    public class KeyDisplayProvider : ContentControl
    {
        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register(
            nameof(PropertyName), typeof(string), typeof(KeyDisplayProvider));

        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register(
            nameof(Context), typeof(Type), typeof(KeyDisplayProvider));

        public string PropertyName
        {
            get => (string)GetValue(PropertyNameProperty);
            set => SetValue(PropertyNameProperty, value);
        }

        public Type Context
        {
            get => (Type)GetValue(ContextProperty);
            set => SetValue(ContextProperty, value);
        }
    }
}
