/*
 * Pushes what the user typed into an input control back to its bound source: the unit value of a
 * UnitValueTextBox when asked, the text of a TextBox, and then the committed flag.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Utils
{
    public static class BindingHelper
    {
        /// <summary>
        /// Writes the edited value of the input to its binding source (the unit value too when
        /// asked) and marks it committed.
        /// </summary>
        public static void UpdateBindingSource(DependencyObject element, bool commitExtStructureUnitValues = false)
        {
            // Elements that are not a FrameworkElement are left untouched, committed flag
            // included.
            if (!(element is FrameworkElement frameworkElement))
            {
                return;
            }

            if (commitExtStructureUnitValues && frameworkElement is UnitValueTextBox)
            {
                frameworkElement.GetBindingExpression(UnitValueTextBox.UnitValueProperty)?.UpdateSource();
            }

            if (frameworkElement is TextBox textBox)
            {
                textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                // Only the first BoundValueInfoBehavior attached to the text box is committed.
                Interaction.GetBehaviors(textBox).OfType<BoundValueInfoBehavior>().FirstOrDefault()?.Commit();
            }

            // Set even when no binding expression was found or updated.
            BoundValueInfo.SetIsBoundValueCommitted(frameworkElement, true);
        }
    }
}
