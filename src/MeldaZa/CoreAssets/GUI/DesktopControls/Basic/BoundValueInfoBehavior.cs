using System.Windows.Controls;
using System.Windows.Interactivity;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Basic
{
    /// <summary>
    /// Keeps the last committed text of a text box: typing marks the value uncommitted, and
    /// <see cref="RevertToLastValue"/> puts the committed text back.
    /// </summary>
    public class BoundValueInfoBehavior : Behavior<TextBox>
    {
        private string lastValue;

        public void RevertToLastValue()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Text = lastValue;
            BoundValueInfo.SetIsBoundValueCommitted(AssociatedObject, true);
        }

        /// <summary>
        /// The current text becomes the committed value.
        /// </summary>
        public void Commit()
        {
            if (AssociatedObject != null)
            {
                lastValue = AssociatedObject.Text;
                BoundValueInfo.SetIsBoundValueCommitted(AssociatedObject, true);
            }
        }

        /// <summary>
        /// Removes the validation errors of the text box's Text binding (a committed value is valid).
        /// </summary>
        public void ClearBoundPropertyValidationErrors()
        {
            var expression = AssociatedObject?.GetBindingExpression(TextBox.TextProperty);
            if (expression != null)
            {
                System.Windows.Controls.Validation.ClearInvalid(expression);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            lastValue = AssociatedObject.Text;
            AssociatedObject.TextChanged += AssociatedObject_TextChanged;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.TextChanged -= AssociatedObject_TextChanged;
            base.OnDetaching();
        }

        private void AssociatedObject_TextChanged(object sender, TextChangedEventArgs e) =>
            BoundValueInfo.SetIsBoundValueCommitted(AssociatedObject, AssociatedObject.Text == lastValue);
    }
}
