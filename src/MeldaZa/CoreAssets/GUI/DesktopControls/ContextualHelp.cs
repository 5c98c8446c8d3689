/*
 * Four attached properties let any element carry help data: a HelpID of its own, an inherited
 * HelpIDTree, and a parent element or parent element type. Each property has a static Get/Set pair
 * that casts the result of GetValue to the property's type, the form XAML needs for attached
 * properties.
 */
using System;
using System.Windows;

namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// Attached help identifiers of the elements. HelpIDTree is inherited down the element tree;
    /// ParentElement and ParentElementType tell where the help of the enclosing topic is found.
    /// </summary>
    public static class ContextualHelp
    {
        /// <summary>
        /// No metadata is given, so the default is null and the value applies only to the element
        /// it is set on, unlike HelpIDTree.
        /// </summary>
        public static readonly DependencyProperty HelpIDProperty =
            DependencyProperty.RegisterAttached("HelpID", typeof(HelpID), typeof(ContextualHelp));

        /// <summary>
        /// Inherits makes the value flow down the element tree. Setting it on a container gives
        /// every descendant the same ID unless a descendant sets its own. The default is null.
        /// </summary>
        public static readonly DependencyProperty HelpIDTreeProperty =
            DependencyProperty.RegisterAttached("HelpIDTree", typeof(HelpID), typeof(ContextualHelp), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ParentElementProperty =
            DependencyProperty.RegisterAttached("ParentElement", typeof(DependencyObject), typeof(ContextualHelp));

        /// <summary>
        /// Holds a Type rather than an element instance; it is null when unset.
        /// </summary>
        public static readonly DependencyProperty ParentElementTypeProperty =
            DependencyProperty.RegisterAttached("ParentElementType", typeof(Type), typeof(ContextualHelp));

        /// <summary>
        /// The cast returns null when nothing is set, because the registered default is null.
        /// </summary>
        public static HelpID GetHelpID(DependencyObject element) => (HelpID)element.GetValue(HelpIDProperty);

        public static void SetHelpID(DependencyObject element, HelpID value) => element.SetValue(HelpIDProperty, value);

        public static HelpID GetHelpIDTree(DependencyObject element) => (HelpID)element.GetValue(HelpIDTreeProperty);

        public static void SetHelpIDTree(DependencyObject element, HelpID value) => element.SetValue(HelpIDTreeProperty, value);

        public static DependencyObject GetParentElement(DependencyObject element) => (DependencyObject)element.GetValue(ParentElementProperty);

        public static void SetParentElement(DependencyObject element, DependencyObject value) => element.SetValue(ParentElementProperty, value);

        public static Type GetParentElementType(DependencyObject element) => (Type)element.GetValue(ParentElementTypeProperty);

        public static void SetParentElementType(DependencyObject element, Type value) => element.SetValue(ParentElementTypeProperty, value);
    }
}
