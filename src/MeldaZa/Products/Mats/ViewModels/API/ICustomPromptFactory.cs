/*
 * Builds a custom prompt view model from the given prompt options.
 */
using MeldaZa.Products.Mats.ViewModels.Misc;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface ICustomPromptFactory
    {
        ICustomPromptViewModel CreateCustomPromptViewModel(CustomPromptOptions promptOptions);
    }
}
