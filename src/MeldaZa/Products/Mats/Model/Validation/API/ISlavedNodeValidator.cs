using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for slaved node definition rows.
    /// </summary>
    interface ISlavedNodeValidator : INotifyDataErrorInfo, IValidator<ISlavedNodeDefinitionGridRow>
    {
    }
}
