/*
 * Keeps errors by property name and reports them through INotifyDataErrorInfo. The generic form
 * adds typed overloads and a hook for WPF binding errors.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    public interface IValidator : INotifyDataErrorInfo
    {
        bool Enabled { get; set; }
        IDictionary<string, List<string>> Validate(object instance);
        IDictionary<string, List<string>> Validate(object instance, object originalInstance);
        /// <summary>
        /// A call such as Validate(x, "Name") binds here, not to the originalInstance overload,
        /// because a string converts better to string than to object.
        /// </summary>
        IDictionary<string, IList<string>> Validate(object instance, params string[] propertiesNames);
        IDictionary<string, IList<string>> Validate(object instance, object originalInstance, params string[] propertiesNames);
        void ClearErrors();
        IList<string> GetPropertyErrors(string propertyName);
        void ClearPropertyErrors(string propertyName);

        ICollection<string> GetPropertiesInError();
        IValidator CreateInstance();

        void AddError(string propertyName, string error);
    }

    /// <summary>
    /// T is contravariant, so an IValidator&lt;IDefinition&gt; can be used where an
    /// IValidator&lt;ISlabDefinitionGridRow&gt; is expected.
    /// </summary>
    public interface IValidator<in T> : INotifyDataErrorInfo, IValidator
    {
        IDictionary<string, List<string>> Validate(T instance);
        IDictionary<string, IList<string>> Validate(T instance, params string[] propertiesNames);
        IList<string> GetAllErrors();
        /// <summary>
        /// Takes the arguments of WPF's Validation.Error event, which is raised when binding
        /// validation adds or removes an error.
        /// </summary>
        void HandleBindingValidationError(ValidationErrorEventArgs e);
    }
}
