using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Data
{
    /// <summary>
    /// An object reporting its property changes and the validation errors of its properties (for the bindings of the views).
    /// </summary>
    public class NotifyPropertyChangedObjectWithValidation : NotifyPropertyChangedObjectBase, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public virtual bool HasErrors => errors.Any();

        /// <summary>
        /// When set, the binding errors passed to <see cref="HandleBindingValidationError"/> are marked handled.
        /// </summary>
        protected bool SetBindingValidationErrorsAsHandled { get; set; }

        /// <summary>
        /// True when no property has an error.
        /// </summary>
        public bool IsValid => !HasErrors;

        public virtual IEnumerable GetErrors(string propertyName) =>
            string.IsNullOrEmpty(propertyName) ? errors.Values.SelectMany(item => item).ToList() : errors.TryGetValue(propertyName, out var list) ? list : null;

        /// <summary>
        /// Adds the error to the property (once).
        /// </summary>
        protected void AddError(string propertyName, string error)
        {
            if (!errors.TryGetValue(propertyName, out var list))
            {
                errors[propertyName] = list = new List<string>();
            }

            if (!list.Contains(error))
            {
                list.Add(error);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Removes all the errors of the property.
        /// </summary>
        protected void RemoveError(string propertyName)
        {
            if (errors.Remove(propertyName))
            {
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// True when the property has at least one error.
        /// </summary>
        protected bool CheckIfPropertyHasErrors(string propertyName) =>
            propertyName != null && errors.TryGetValue(propertyName, out var list) && list.Count > 0;

        /// <summary>
        /// Replaces the errors of the property with this one (null or empty: removes them).
        /// </summary>
        protected void SetError(string propertyName, string error)
        {
            if (string.IsNullOrEmpty(error))
            {
                RemoveError(propertyName);
                return;
            }

            if (errors.TryGetValue(propertyName, out var list) && list.Count == 1 && list[0] == error)
            {
                return;
            }

            errors[propertyName] = new List<string> { error };
            RaiseErrorsChanged(propertyName);
        }

        /// <summary>
        /// Records (Added) or clears (Removed) the error of a binding that could not convert the typed
        /// text, under the name of the bound source property.
        /// </summary>
        public virtual void HandleBindingValidationError(System.Windows.Controls.ValidationErrorEventArgs e)
        {
            if (e != null && SetBindingValidationErrorsAsHandled)
            {
                e.Handled = true;
            }

            var expression = e?.Error?.BindingInError as System.Windows.Data.BindingExpression;
            var propertyName = expression?.ResolvedSourcePropertyName ?? expression?.ParentBinding?.Path?.Path;
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }

            if (e.Action == System.Windows.Controls.ValidationErrorEventAction.Added)
            {
                SetError(propertyName, e.Error.ErrorContent?.ToString() ?? string.Empty);
            }
            else
            {
                RemoveError(propertyName);
            }
        }

        /// <summary>
        /// Removes the errors of all properties.
        /// </summary>
        public void ClearErrors()
        {
            var names = errors.Keys.ToList();
            errors.Clear();
            foreach (var name in names)
            {
                RaiseErrorsChanged(name);
            }
        }

        /// <summary>
        /// Removes the errors of all properties (derived classes extend it with their own error state).
        /// </summary>
        public virtual void ClearValidationErrors() => ClearErrors();

        /// <summary>
        /// Tells the bindings again about the errors of every property that has some.
        /// </summary>
        public void RefreshErrors()
        {
            foreach (var name in errors.Keys.ToList())
            {
                RaiseErrorsChanged(name);
            }
        }

        protected void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            RaisePropertyChanged(nameof(HasErrors));
        }
    }
}
