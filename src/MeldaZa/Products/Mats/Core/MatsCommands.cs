/*
 * Defines two WPF routed UI commands with default keyboard gestures: F10 for activating dynamic
 * input and Ctrl+R for adding to the report. Both are owned by MatsCommands, so bindings can refer
 * to these static fields.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using KeyGesture = System.Windows.Input.KeyGesture;

namespace MeldaZa.Products.Mats.Core
{
    internal static class MatsCommands
    {
        public static readonly RoutedUICommand ActivateDynamicInput = new RoutedUICommand(
            "Activate Dynamic Input", nameof(ActivateDynamicInput), typeof(MatsCommands),
            new InputGestureCollection(new List<KeyGesture>() { new KeyGesture(Key.F10) }));

        public static readonly RoutedUICommand AddToReport = new RoutedUICommand(
            "Add to Report", nameof(AddToReport), typeof(MatsCommands),
            new InputGestureCollection(new List<KeyGesture>() { new KeyGesture(Key.R, ModifierKeys.Control) }));
    }
}
