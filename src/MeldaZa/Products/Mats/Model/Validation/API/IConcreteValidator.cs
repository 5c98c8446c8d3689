using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for concrete definition rows.
    /// </summary>
    interface IConcreteValidator : INotifyDataErrorInfo, IValidator<IConcreteDefinitionGridRow>
    {
    }
}
