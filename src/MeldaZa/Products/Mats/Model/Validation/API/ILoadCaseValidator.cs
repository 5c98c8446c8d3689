/*
 * Validates load-case rows and checks single values for moments, point forces and area forces.
 */
using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    interface ILoadCaseValidator : INotifyDataErrorInfo, IValidator<ILoadCaseDefinitionGridRow>
    {
        /// <summary>
        /// Each check returns pass or fail, and C# requires every normal return to assign
        /// errorMessage.
        /// </summary>
        bool ValidateMoment(double value, out string errorMessage);
        bool ValidatePointForce(double value, out string errorMessage);
        bool ValidateAreaForce(double value, out string errorMessage);
    }
}
