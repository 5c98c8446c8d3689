using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for load combination definition rows.
    /// </summary>
    interface ILoadCombinationValidator : INotifyDataErrorInfo, IValidator<ILoadCombinationDefinitionGridRow>
    {
    }
}
