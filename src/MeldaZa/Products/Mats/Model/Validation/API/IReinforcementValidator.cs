using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for reinforcement definitions.
    /// </summary>
    interface IReinforcementValidator : INotifyDataErrorInfo, IValidator<IReinforcementDefinitionModel>
    {
    }
}
