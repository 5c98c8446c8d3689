/*
 * Validates slab rows and checks single numbers for dimensions and positions.
 */
using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.API;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    interface ISlabValidator : INotifyDataErrorInfo, IValidator<ISlabDefinitionGridRow>
    {
        /// <summary>
        /// The caller's flag decides whether negative input is allowed for this check.
        /// </summary>
        bool ValidateDimension(double value, bool allowNegativeValues, out string errorMessage);
        bool ValidatePosition(double value, out string errorMessage);
    }
}
