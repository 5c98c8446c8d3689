/*
 * Validates grid lines and exposes minimum and maximum spacing bounds, plus a separate check for
 * the spacing of any line after the first.
 */
using System.ComponentModel;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.Model.Validation.API
{
    interface IGridLineValidator : INotifyDataErrorInfo, IValidator<GridLineModel>
    {
        double MinSpacing { get; }
        double MaxSpacing { get; }
        bool IsNonFirstElementSpacingValid(double value);
    }
}
