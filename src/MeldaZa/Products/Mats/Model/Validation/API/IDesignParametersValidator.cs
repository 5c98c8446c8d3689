using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for design parameters definition rows.
    /// </summary>
    interface IDesignParametersValidator : INotifyDataErrorInfo, IValidator<IDesignParametersDefinitionGridRow>
    {
    }
}
