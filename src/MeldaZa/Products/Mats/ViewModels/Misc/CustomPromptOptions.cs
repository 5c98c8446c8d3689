using System.Drawing;
using FluentValidation;
using MeldaZa.Products.Mats.Model.Entities.Others;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    /// <summary>
    /// Settings for one numeric input prompt. The validator is required, because the view model
    /// validates every value that is assigned.
    /// </summary>
    internal sealed class CustomPromptOptions
    {
        /// <summary>Gets and sets the title of the prompt.</summary>
        public string Title { get; set; }

        /// <summary>Gets and sets the displayed message.</summary>
        public string Message { get; set; }

        /// <summary>Gets and sets the icon of the prompt.</summary>
        public Icon Icon { get; set; }

        /// <summary>Gets and sets the input label.</summary>
        public string InputLabel { get; set; }

        /// <summary>Gets and sets the unit of the input value.</summary>
        public AttributeData Unit { get; set; }

        /// <summary>Gets and sets the prompt value validator.</summary>
        public AbstractValidator<double> PromptValueValidator { get; set; }

        /// <summary>Gets and sets the default input value.</summary>
        public double DefaultValue { get; set; }

        /// <summary>Gets and sets the Ok Button Content.</summary>
        public string OkButtonContent { get; set; }
    }
}
