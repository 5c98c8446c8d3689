/*
 * Chooses a WPF data template for a status bar entry. Separators get one template and content
 * slots get the other.
 */
using System.Windows;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Core.Application.Status
{
    public sealed class StatusBarItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not StatusBarValue get null.
            if (!(item is StatusBarValue statusBarValue))
            {
                return null;
            }

            if (!statusBarValue.IsSeparator)
            {
                return RegularItemTemplate;
            }

            return SeparatorItemTemplate;
        }

        /// <summary>
        /// Both templates are assigned from outside. If one is unset, the matching items get null.
        /// </summary>
        public DataTemplate RegularItemTemplate { get; set; }

        public DataTemplate SeparatorItemTemplate { get; set; }
    }
}
