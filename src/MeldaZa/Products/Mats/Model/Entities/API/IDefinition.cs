/*
 * Contract for editable definitions that raise change events, keep their own validation errors and
 * can copy themselves.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace MeldaZa.Products.Mats.Model.Entities.API
{
    public interface IDefinition : INotifyPropertyChanged
    {
        bool HasErrors { get; }
        bool EnableAutoValidation { get; set; }
        bool IsAssigned { get; set; }
        /// <summary>
        /// Same shape as INotifyDataErrorInfo.GetErrors, but IDefinition does not extend that
        /// interface.
        /// </summary>
        IEnumerable GetErrors(string propertyName);
        IDictionary<string, List<string>> ValidateAllProperties();
        void ValidateAllProperties(object originalItem);
        void ValidateProperties(params string[] properties);
        void ClearValidationErrors();
        /// <summary>
        /// Returns object, so callers must cast the copy to the concrete model type.
        /// </summary>
        object ModelCopy();
    }
}
