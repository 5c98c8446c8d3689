/*
 * Checks a pile's DimensionA, Length, Embedment and YoungModulus by passing each to
 * PileValidator.BeInRange with the project context. Each rule also passes the property's name
 * through nameof, so renaming the interface member keeps the name that is passed in step with it.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Definitions
{
    using Mats.Core.API;
    using Entities.API;
    using FluentValidation;
    using Model.Validation.Core;
    using API = Validation.API;

    internal sealed class PileCoreValidator : FluentValidator<IPileCoreData>
    {
        private readonly IProjectContext project;

        public PileCoreValidator(IProjectContext project)
        {
            this.project = project;
            // this.project and the constructor argument are the same reference here, because the
            // field is set on the line above.
            this.RuleFor(pile => pile.DimensionA).Custom((value, context) => { PileValidator.BeInRange(this.project, value, context, nameof(IPileCoreData.DimensionA)); });
            this.RuleFor(pile => pile.Length).Custom((value, context) => { PileValidator.BeInRange(this.project, value, context, nameof(IPileCoreData.Length)); });
            this.RuleFor(pile => pile.Embedment).Custom((value, context) => { PileValidator.BeInRange(this.project, value, context, nameof(IPileCoreData.Embedment)); });
            this.RuleFor(pile => pile.YoungModulus).Custom((value, context) => { PileValidator.BeInRange(this.project, value, context, nameof(IPileCoreData.YoungModulus)); });
        }

        /// <summary>
        /// The copy keeps the same project context, so its four range checks match this one's.
        /// </summary>
        public override API.IValidator CreateInstance()
        {
            return new PileCoreValidator(this.project);
        }
    }
}
