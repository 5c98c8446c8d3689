/*
 * Keeps the user from leaving a text box whose value fails validation in a definition panel. The
 * constructor hooks preview mouse and key handlers on the whole view. Both handlers ask
 * IsTextBoxInError about a text box and mark the event handled, swallowing the click or Tab, when
 * it reports an error. IsTextBoxInError first forces the box to commit its value by raising a
 * synthetic Return key-up, then reads WPF validation errors and, inside a form, the panel's form
 * view model.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Views.Core
{
    public class BaseDefinitionView : BaseView
    {
        public BaseDefinitionView()
            : base()
        {
            // Preview events reach this view before its children, so marking them handled here
            // stops the click or key from reaching the control beneath.
            this.PreviewMouseDown += new MouseButtonEventHandler(Grid_PreviewMouseDown);
            this.PreviewKeyDown += new KeyEventHandler(Grid_PreviewKeyDown);
        }

        /// <summary>
        /// Returns true when the box holds an error, and false for null. When checkBindingErrors is
        /// true, the form view model's HasBindingErrors flag also counts. The call has side
        /// effects: it may clear errors on the box or raise a key event on it.
        /// </summary>
        private bool IsTextBoxInError(TextBox textBox, bool checkBindingErrors = true)
        {
            if (textBox == null)
            {
                return false;
            }
            BoundValueInfoBehavior bvif = Interaction.GetBehaviors(textBox).OfType<BoundValueInfoBehavior>().FirstOrDefault();
            // A value the behavior reports as already committed counts as valid, so stale errors
            // are cleared and the box is redrawn without them.
            if (bvif != null && BoundValueInfo.GetIsBoundValueCommitted(textBox))
            {
                bvif.ClearBoundPropertyValidationErrors();
                textBox.InvalidateVisual();
                return false;
            }
            // Committing first makes the errors read next reflect the text currently typed.
            SimulateEnterPreviewKeyUpOnCustomTextBox(textBox);
            ReadOnlyObservableCollection<ValidationError> textBoxError = Validation.GetErrors(textBox);
            if (textBoxError.Any())
            {
                return true;
            }
            if (textBox.ParentOfType<BaseFormView>() != null)
            {
                IDefinitionPanelWithFormViewModel formViewModel = this.DataContext as IDefinitionPanelWithFormViewModel;
                if (formViewModel != null)
                {
                    bool formViewError = false;
                    // Plain boxes bind Text and unit boxes bind UnitValue; whichever binding is
                    // found names the property to look up.
                    System.Windows.Data.BindingExpression bexp = textBox.GetBindingExpression(TextBox.TextProperty) ?? textBox.GetBindingExpression(UnitValueTextBox.UnitValueProperty);                        
                    if (bexp != null)
                    {
                        // Only the last path segment is kept, so a path "Item.Width" gives
                        // "Width", the name passed to GetErrors.
                        string pName = bexp.ParentBinding.Path.Path.Split('.').LastOrDefault();
                        if (!string.IsNullOrWhiteSpace(pName))
                        {
                            formViewError = formViewModel.FormViewModel.GetErrors(pName).Any();
                        }
                    }
                    else
                    {
                        // With no binding to name a property, any error in the form counts.
                        formViewError = formViewModel.FormViewModel.HasErrors;
                    }
                    return formViewError || (checkBindingErrors && formViewModel.FormViewModel.HasBindingErrors);
                }
            }
            return false;
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = Keyboard.FocusedElement as TextBox;

            if (textBox == null)
            {
                // With nothing focused, the first erring box gets focus. FirstOrDefault stops
                // there, but each box checked before it also receives the synthetic Return.
                textBox = this.ChildrenOfType<TextBox>().FirstOrDefault(box => IsTextBoxInError(box, false));
                if (textBox != null)
                {
                    textBox.Focus();
                }
            }

            // A null box reports no error, so the click passes.
            if (IsTextBoxInError(textBox, true))
            { 
                // Clicks on the box or inside it still pass so the value can be corrected; the
                // cast assumes the source is a DependencyObject.
                if (e.OriginalSource != textBox && ((DependencyObject)e.OriginalSource).ParentOfType<TextBox>() != textBox)
                {
                    e.Handled = true;
                }
            }
        }

        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DependencyObject originalSource = (DependencyObject)e.OriginalSource;
            if (e.Key == Key.Tab)
            {
                // handle large edits in the RadGridView with 'tab'
                if (originalSource.ParentOfType<RadGridView>() != null)
                {
                    return; // allow tabbing away from cell being edited
                }
                TextBox textBox = Keyboard.FocusedElement as TextBox;
                // Swallowing Tab keeps focus on the invalid box.
                if (IsTextBoxInError(textBox, true))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Builds a key event with timestamp 0 and Key.Return, routed as PreviewKeyUp on the box,
        /// so handlers that commit on Return run without a real key press.
        /// </summary>
        private void SimulateEnterPreviewKeyUpOnCustomTextBox(TextBox textBox)
        {
            // hack to force custom text box to commit value bound to backend property
            // even if enter was not pressed
            textBox.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice,
                                                PresentationSource.FromVisual(textBox),
                                                0,
                                                Key.Return)
            {
                RoutedEvent = Keyboard.PreviewKeyUpEvent
            });
        }

    }
}
