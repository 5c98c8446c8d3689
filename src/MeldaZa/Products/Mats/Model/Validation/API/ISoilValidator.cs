using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for soil definition rows.
    /// </summary>
    interface ISoilValidator : INotifyDataErrorInfo, IValidator<ISoilDefinitionGridRow>
    {
    }
}
