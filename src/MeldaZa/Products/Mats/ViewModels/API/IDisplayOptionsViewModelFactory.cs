/*
 * Creates a display-options view model for a given scope type.
 */
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface IDisplayOptionsViewModelFactory
    {
        IDisplayOptionsViewModel Create(ScopeType scopeType);
    }
}
