using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for column definition rows.
    /// </summary>
    interface IColumnValidator : INotifyDataErrorInfo, IValidator<IColumnDefinitionGridRow>
    {
    }
}
