using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Shows its content and, when a shortcut key is registered for the (Context, PropertyName) pair,
    /// that key in the tool tip of the content.
    /// </summary>
    public class KeyDisplayProvider : ContentControl
    {
        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register(
            nameof(PropertyName), typeof(string), typeof(KeyDisplayProvider), new PropertyMetadata(null, OnKeyChanged));

        public static readonly DependencyProperty ContextProperty = DependencyProperty.Register(
            nameof(Context), typeof(Type), typeof(KeyDisplayProvider), new PropertyMetadata(null, OnKeyChanged));

        private static readonly Dictionary<Tuple<Type, string>, string> Keys = new Dictionary<Tuple<Type, string>, string>();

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

        /// <summary>
        /// The text of the registered shortcut key (null when none).
        /// </summary>
        public string KeyText => Find(Context, PropertyName);

        /// <summary>
        /// Registers the shortcut key text shown for the property of the context type.
        /// </summary>
        public static void Register(Type context, string propertyName, string keyText)
        {
            lock (Keys)
            {
                Keys[Tuple.Create(context, propertyName)] = keyText;
            }
        }

        public static string Find(Type context, string propertyName)
        {
            if (context == null || propertyName == null)
            {
                return null;
            }

            lock (Keys)
            {
                for (var type = context; type != null; type = type.BaseType)
                {
                    if (Keys.TryGetValue(Tuple.Create(type, propertyName), out var text))
                    {
                        return text;
                    }
                }
            }

            return null;
        }

        private static void OnKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var provider = (KeyDisplayProvider)d;
            var text = provider.KeyText;
            if (text != null)
            {
                provider.ToolTip = text;
            }
        }
    }
}
