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
        /// Removes the errors of all properties.
        /// </summary>
        protected void ClearErrors()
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

        protected void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            RaisePropertyChanged(nameof(HasErrors));
        }
    }
}
