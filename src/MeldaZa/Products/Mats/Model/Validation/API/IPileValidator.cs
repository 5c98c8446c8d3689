using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for pile definitions.
    /// </summary>
    interface IPileValidator : INotifyDataErrorInfo, IValidator<IPileDefinitionData>
    {
    }
}
