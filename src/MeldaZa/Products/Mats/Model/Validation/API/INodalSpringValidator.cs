using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    /// <summary>
    /// Validator for nodal spring definition rows.
    /// </summary>
    interface INodalSpringValidator : INotifyDataErrorInfo, IValidator<INodalSpringDefinitionGridRow>
    {
    }
}
