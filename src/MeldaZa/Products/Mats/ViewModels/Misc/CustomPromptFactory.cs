/*
 * Builds a prompt view model from a CustomPromptOptions bag by copying each option onto it. The
 * prompt window itself is wrapped in a Lazy, so it is created with its title only when the view
 * model first asks for its view.
 */
using System;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core.API;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    internal sealed class CustomPromptFactory : ICustomPromptFactory
    {
        private readonly IViewModelServices services;

        public CustomPromptFactory(IViewModelServices services)
        {
            this.services = services ?? throw new ArgumentNullException(nameof(services));
        }

        public ICustomPromptViewModel CreateCustomPromptViewModel(CustomPromptOptions promptOptions)
        {
            var view = new Lazy<Views.API.ICustomPrompt>(
                () => new Views.Misc.CustomPrompt { Title = promptOptions.Title });

            // Initializers run in source order, and Validator must be set before InputValue,
            // because the InputValue setter runs the validator. If the default value fails
            // validation, it is not stored: the input stays at 0 and an error is recorded.
            return new CustomPromptViewModel(view, services)
            {
                Icon = promptOptions.Icon,
                Message = promptOptions.Message,
                InputLabel = promptOptions.InputLabel,
                Unit = promptOptions.Unit,
                Validator = promptOptions.PromptValueValidator,
                InputValue = promptOptions.DefaultValue,
                OkButtonContent = promptOptions.OkButtonContent
            };
        }
    }
}
